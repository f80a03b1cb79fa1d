/*
 * A trigger that fires when a moving entity is strictly inside an axis-aligned rectangle on the
 * X–Z plane. The rectangle's Y value is compared against the entity's Z.
 */
using RTSEngine.Entities.Moveable;

namespace RTSEngine.Triggers
{
    /// <summary>
    /// Rectangle trigger
    /// </summary>
    public class RectangleAreaTrigger : BaseTrigger
    {
        private int _width;
        private int _height;
        private int _y;
        private int _x;

        public int X
        {
            get { return _x; }
            set { _x = value; }
        }

        public int Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public int Height 
        {
            get { return _height; }
            set { _height = value; }
        }

        public RectangleAreaTrigger(int x, int y, int width, int height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        protected override bool IsInTrigger(MoveableEntity pMoveableEntity)
        {
            // The bounds are strict: with x = 0 and width = 10, only 0 < X < 10 matches, and
            // entities exactly on an edge are outside. A zero or negative width or height never
            // matches.
            return (pMoveableEntity.X > _x && pMoveableEntity.X < _x+_width && pMoveableEntity.Z > _y && pMoveableEntity.Z < _y + _height);
        }





    }
}
