/*
 * Gives a movable entity a queue of grid waypoints and steps it toward the head waypoint on each
 * update. The constructor attaches the behavior to its entity. Update moves the entity through
 * WalkManager, then calls CheckPath. Both GoToPosition methods replace the whole queue with a path
 * from Pathfinder, starting at the entity's truncated X and Z.
 */
using System.Collections.Generic;
using RTSEngine.GameLogic;
using RTSEngine.IA.Pathfinding;
using System.Drawing;

namespace RTSEngine.Entities.Moveable
{
    public abstract class MoveableEntityBehavior
    {
        public virtual void Update(GameMap pGameMap, float pElapsedTime) { }
    }


    public class WalkBehavior : MoveableEntityBehavior
    {
        private MoveableEntity _entity;
        
        private List<Point> _lstDestinations=new List<Point>();
        public List<Point> Destinations
        {
            get { return _lstDestinations; }
            set { _lstDestinations = value; }
        }
        public MoveableEntity Entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        public WalkBehavior(MoveableEntity pEntity)
        {
            _entity = pEntity;
            _entity.Behavior = this;
        }

        public override void Update(GameMap pGameMap, float pElapsedTime)
        {
            if (_lstDestinations == null)
                return;
            if (_lstDestinations.Count == 0)
                return;

            // A false result from WalkManager.Move drops the head waypoint, so the next one
            // becomes the target on the following update.
            if (!WalkManager.Move(_entity, pGameMap, this._lstDestinations[0], pElapsedTime))
            {
                _lstDestinations.RemoveAt(0);
            }
            CheckPath(pGameMap);
        }

        //Recompute the path if he can't go to the destination because of a building
        // or a wall
        public void CheckPath(GameMap pGameMap)
        {
            // Only the first two waypoints are checked. If either sits on a tile that is not
            // walkable, the path is rebuilt toward the final waypoint, and the next iteration
            // inspects the rebuilt list.
            for (int i = 0; i < 2; i++)
            {
                if (!(_lstDestinations.Count > i))
                    return;

                int iCheckPosX = _lstDestinations[i].X;
                int iCheckPosY = _lstDestinations[i].Y;

                if (!pGameMap.Walkable[iCheckPosX, iCheckPosY])
                {
                    this.GoToPosition(_lstDestinations[_lstDestinations.Count - 1].X,
                                _lstDestinations[_lstDestinations.Count - 1].Y, pGameMap);
                }
            }


        }

        public void GoToPosition(int x, int y, GameMap pGameMap)
        {
            Pathfinder pathlauncher = new Pathfinder();
            // The entity's Z serves as the second grid coordinate, matching the X-Z layout used
            // for map tiles.
            _lstDestinations = pathlauncher.GetPath((int)this.Entity.X, (int)this.Entity.Z, x, y, pGameMap);
        }
        public void GoToPositionFast(int x, int y, GameMap pGameMap)
        {
            Pathfinder pathlauncher = new Pathfinder();
            _lstDestinations = pathlauncher.GetFastPath((int)this.Entity.X, (int)this.Entity.Z, x, y, pGameMap);
        }
    }
}
