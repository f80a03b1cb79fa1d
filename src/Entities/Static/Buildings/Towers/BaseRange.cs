using System.Collections.Generic;
using Brume;
using RTSEngine.Entities.Moveable;
using RTSEngine.Entities;
using RTSEngine.GameLogic;

namespace RTSEngine.Entities.Static.Buildings.Towers
{
    /// <summary>
    /// Base pour les ranges des tours
    /// </summary>
    public abstract class BaseRange
    {
        #region attributs

        /// <summary>
        /// Stays null until a derived class creates the range visual.
        /// </summary>
        protected BrumeObject _model;

        protected Tower _tower;
        /// <summary>
        /// Propriété de la tour d'attribution.
        /// </summary>
        public Tower Tower
        {
            get { return _tower; }
            set { _tower = value; }
        }

        protected int _iRangeDistance;
        /// <summary>
        /// Propriété de la distance de range.
        /// </summary>
        public int RangeDistance
        {
            get { return _iRangeDistance; }
            set { _iRangeDistance = value; }
        }
        #endregion

        public BaseRange(int pRangeDistance, Tower pTower)
        {
            _tower = pTower;
            _iRangeDistance = pRangeDistance;
        }

        /// <summary>
        /// Méthode pour afficher la range.
        /// </summary>
        public virtual void ShowRange()
        {
        }

        /// <summary>
        /// Méthode pour cacher la range.
        /// </summary>
        public virtual void HideRange()
        {
            this.Remove();
        }

        /// <summary>
        /// Méthode pour obtenir l'ennemi le plus proche d'une tour donnée,
        /// parmis une liste d'ennemis.
        /// </summary>
        /// <param name="pTower"></param>
        /// <param name="pListEnnemies"></param>
        /// <returns></returns>
        public abstract WorldEntity GetClosestEnnemyInRange(Tower pTower,
            List<WorldEntity> pListEnnemies);

        /// <summary>
        /// Est ce que la range peut atteindre l'ennemi donné?
        /// </summary>
        /// <param name="pEnnemy"></param>
        /// <returns></returns>
        public abstract bool IsInRange(WorldEntity pEnnemy,
             out int pDistance);
        
        /// <summary>
        /// Méthode virtuelle pour afficher la range à un endroit donné.
        /// </summary>
        /// <param name="pLocation"></param>
        public virtual void SetPosition(BrumeVector pLocation)
        {
            // Before the visual exists the move is ignored.
            if(_model != null)
                _model.Pos = pLocation;
        }

        /// <summary>
        /// Méthode pour supprimer la range en cours.
        /// </summary>
        public virtual void Remove()
        {
            RTSEngineForm.Engine.RemoveObject(_model);
        }
    }
}
