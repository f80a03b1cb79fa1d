/*
 * Base monster whose constructor copies the location, owner and constitution and sets both the
 * current and maximum speed to the given value. Each time Dir is assigned, _object is turned to
 * face that direction with its Z part negated.
 */
using Brume;
using RTSEngine.Entities.Explosions;

namespace RTSEngine.Entities.Moveable.MoveableEntities
{
    /// <summary>
    /// Simple concrete monster
    /// </summary>
    public abstract class BasicMonster : MoveableEntity
    {
        public override Brume.BrumeVector Dir
        {
            get
            {
                return base.Dir;
            }
            set
            {
                base.Dir = value;
                // Dir is read back after the base setter runs, and its Z is flipped. For example,
                // a direction of (1,0,2) turns the object toward (1,0,-2).
                BrumeVector newDir = Dir;
                newDir.Z = -newDir.Z;
                _object.Orient(newDir, new BrumeVector(0, 1, 0));
                
            }
        }
        #region Constructor

        /// <summary>
        /// Instanciate the constructor
        /// </summary>
        /// <param name="pLocation">Location of the monster</param>
        public BasicMonster(BrumeVector pLocation,float pSpeedMax,int pConstitutionMax,int pOwnerId)
        {
            _Location = pLocation;
            // Constitution starts at its maximum.
            _iConstitution = pConstitutionMax;
            _iConstitutionMax = pConstitutionMax;
            _fMaxSpeed = pSpeedMax;
            _fSpeed = pSpeedMax;

            _iOwnerId = pOwnerId;
        }

        #endregion
    }
}
