using System;
using Brume;
using RTSEngine.GameLogic;

namespace RTSEngine
{
namespace Entities
{
    namespace Moveable
    {
        /// <summary>
        /// Unit whose movement and decisions are handed to a behaviour object; it does nothing on
        /// its own.
        /// </summary>
        public abstract class MoveableEntity: WorldEntity
        {
            #region Attribute
            /// <summary>
            /// Vitesse
            /// </summary>
            protected float _fMaxSpeed;
            /// <summary>
            /// Vélocité
            /// </summary>
            protected float _fSpeed;
            /// <summary>
            /// Direction du mouvement
            /// </summary>
            protected BrumeVector _Dir;
            /// <summary>
            /// Si en mouvement
            /// </summary>
            protected bool _bIsMoving = false;
            /// <summary>
            /// Pattern comportement
            /// </summary>
            protected MoveableEntityBehavior _behavior = null;
            #endregion

            #region propriétés
            /// <summary>
            /// Vitesse de déplacement
            /// </summary>
            public float Speed
            {
                get { return _fSpeed; }
                set { _fSpeed = value; }
            }
            /// <summary>
            /// Speed maximum
            /// </summary>
            public float MaxSpeed
            {
                get { return _fMaxSpeed; }
                set { _fMaxSpeed = value; }
            }
            /// <summary>
            /// Direction du mouvement en fonction d'un vecteur 3D
            /// </summary>
            public virtual BrumeVector Dir
            {
                get { return _Dir; }
                // Direction is always stored normalised, so speed alone sets the distance moved. A
                // zero vector cannot be normalised meaningfully.
                set { _Dir = value;_Dir.Normalize(); }
            }
            /// <summary>
            /// Si en mouvement
            /// </summary>
            public bool IsMoving
            {
                get { return _bIsMoving; }
                set { _bIsMoving = value; }
            }
            /// <summary>
            /// Pattern behavior basic AI
            /// </summary>
            public MoveableEntityBehavior Behavior
            {
                get { return _behavior; }
                set { _behavior= value; }
            }
            #endregion

            #region Methodes
            /// <summary>
            /// Update l'entity  
            /// </summary>
            /// <param name="pGameMap">Carte de jeu</param>
            /// <param name="pElapsedTime">Temps écoulé depuis la dernière frame</param>
            public override void Update(GameMap pGameMap, float pElapsedTime)
            {
                // With no behaviour assigned the unit stays where it is.
                if (_behavior != null)
                    _behavior.Update(pGameMap, pElapsedTime);
            }
            #endregion
        }
    }
}
}
