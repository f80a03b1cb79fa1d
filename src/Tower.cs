using System;
using System.Collections.Generic;
using Brume;

namespace RTSEngine
{
namespace Entities
{
namespace Static
{
namespace Buildings
{
namespace Towers
{
    /// <summary>
    /// Building that picks targets through TowersAI and fires once its cooldown, in milliseconds,
    /// has run out.
    /// </summary>
    public abstract class Tower:Building
    {
        #region Attributs
		/// <summary>
		///Cooldown de l'arme (Millisecondes)
		/// </summary>
        protected float _fCurrentCoolDown = 0;
        private float _fCoolDown;
		/// <summary>
		/// Le domaine d'action de la tour
		/// </summary>
        private BaseRange _range;
		/// <summary>
		/// Cible ciblée
		/// </summary>
        private WorldEntity _target = null;
		/// <summary>
		/// Damage de l'arme
		/// </summary>
        protected int _iDamage;
		/// <summary>
		/// Portée de l'arme
		/// </summary>
        protected int _iRangeDistance;
        #endregion

        #region Propriétés

		/// <summary>
		/// Propriété indiquant la distance de la portée
		/// </summary>
        public int RangeDistance
        {
            get { return _iRangeDistance; }
            set { _iRangeDistance = value; }
        }
		/// <summary>
		/// Propriété indiquant les dégâts dela tour
		/// </summary>
        public int Damage
        {
            get { return _iDamage; }
            set { _iDamage = value; }
        }
		/// <summary>
		/// Propriété du domaine d'action de la tour
		/// </summary>
        public BaseRange Range
        {
            get { return _range; }
            set { _range = value; }
        }

        /// <summary>
        /// Cooldown actuel
        /// </summary>
        public float CurrentCoolDown
        {
            get { return _fCurrentCoolDown; }
        }

        /// <summary>
        /// CoolDown
        /// </summary>
        public float CoolDown
        {
            get { return _fCoolDown; }
            set { _fCoolDown = value; }
        }

        /// <summary>
        /// Cible à viser
        /// </summary>
        public WorldEntity Target
        {
            get { return _target; }
            set { _target = value; }
        }
        #endregion

        #region Constructeur
        public Tower(BrumeVector pLocation,int pCoolDown,int pRange, int pConstitution, int pOwnerId)
            :base(pLocation,pConstitution, pOwnerId)
        {
            _fCoolDown = pCoolDown;
            // The cooldown counter starts full, so a new tower waits one whole cooldown before its
            // first shot.
            _fCurrentCoolDown = pCoolDown;
            _iRangeDistance = pRange;
            Width = 1;
            Height = 1;
        }


        #endregion

        #region Méthodes

		/// <summary>
		/// Mise à jour de la position de la tour en construction
		/// </summary>
		/// <param name="pLocation">Position</param>
		public override void UpdatePreviewPosition(BrumeVector pLocation)
		{
			// Range is set only by subclass constructors, after this base constructor runs, so it
			// can still be null here.
			if(Range!=null)
				Range.SetPosition(pLocation);
			base.UpdatePreviewPosition(pLocation);
		}

        /// <summary>
        /// Update intelligence artificielle de la tour
        /// </summary>
        /// <param name="pGameMap">Carte de jeu</param>
        /// <param name="pElapsedTime">Temps entre deux frames</param>
        public override void Update(GameLogic.GameMap pGameMap,float pElapsedTime)
        {
            // The AI runs before the countdown drops, so it sees last frame's cooldown value.
            TowersAI.UpdateTowerAI(this, pGameMap);

			// The counter keeps decreasing below zero; only Attack resets it.
			_fCurrentCoolDown -= pElapsedTime;
        }

        /// <summary>
        /// Permet d'attaquer
        /// </summary>
        public virtual void Attack()
        {

        }

        /// <summary>
        /// Permet de supprimer cette entité du monde
        /// </summary>
        public override void Remove()
        {
            base.Remove();
            // Assumes Range was set; a subclass that never assigns it will throw here.
            Range.Remove();
        }

        #endregion
    }
}
}
}
}
}
