/*
 * Steps a moveable entity one frame toward a grid point, mapping the point's Y to world Z; Move
 * returns false, without moving, once both axes are within 0.05 of it.
 */
using System;
using System.Drawing;
using Brume;
using RTSEngine.GameLogic;

namespace RTSEngine.Entities.Moveable
{
    static class WalkManager
    {
        private const float ATTEMPTDISTANCE = 0.05f;

        public static bool Move(MoveableEntity pEntity, GameMap pGameMap, Point pDestination, float pElapsedTime)
        {
            

            if (IsPointAttempt(pEntity, pDestination)) return false;


            // The Dir setter normalises, so the unit walks at the same speed all the way.
            pEntity.Dir = new BrumeVector(pDestination.X - pEntity.Location.X, 0, pDestination.Y - pEntity.Location.Z);
            
           
			// Step length is Speed × 0.0001 × elapsed along Dir: Speed 10 with elapsed 16 gives
			// 0.016.
			pEntity.Location += pEntity.Dir * pEntity.Speed * 0.0001f * pElapsedTime;
            
            return true;
        }

        private static bool IsPointAttempt(MoveableEntity pEntity, Point pDestination)
        {
            return Math.Abs(pEntity.X - pDestination.X) < ATTEMPTDISTANCE && Math.Abs(pEntity.Z - pDestination.Y) < ATTEMPTDISTANCE;
        }
    }
}
