/*
 * Holds a map's tile grid and size, a list of every map entity, and a static per-tile index of
 * trees. AddMapEntity fills the list and, for trees, the index. GetLocationFromMouse turns the
 * cursor into a ground point for placement. Remove tears down tiles and entities when the map is
 * left.
 */
using System;
using System.Collections.Generic;
using RTSEngine.Entities.Static;
using Brume;
using System.Drawing;
using RTSEngine.Entities.Static.Buildings;
using RTSEngine.Entities;

namespace RTSEngine
{
    public class PhysicMap
    {
        #region "Declarations"
        private string _strMapName;
        private string _strMapType;

        private Tile[,] _map;
        private List<MapEntity> _lstEntities=new List<MapEntity>();
        private Size _size;

        #endregion

        #region "Properties"

        public string MapName
        {
            get { return _strMapName; }
        }
        public string MapType
        {
            get { return _strMapType; }
        }
        public Tile[,] Map
        {
            get { return _map; }
        }
        public List<MapEntity> Entities
        {
            get { return _lstEntities; }
        }

        /// <summary>
        /// Static, so it is shared by all maps. Each PhysicMap constructor replaces it with an
        /// empty grid of the new size, and each cell stays null until a tree lands there.
        /// </summary>
        private static List<MapEntity>[,] _mapEntities;

        public static List<MapEntity>[,] MapEntities
        {
            get { return PhysicMap._mapEntities; }
            set { PhysicMap._mapEntities = value; }
        }
        public Size Size
        {
            get { return _size; }

        }
        public int Width
        {
            get { return _size.Width; }
        }
        public int Height
        {
            get { return _size.Height; }
        }

        #endregion

        public PhysicMap(string pMapName, string pMapType, int pWidth, int pHeight, Tile[,] pMap)
        {
         
            _size = new Size(pWidth, pHeight);
            _mapEntities = new List<MapEntity>[pWidth, pHeight];

            _strMapName = pMapName;
            _strMapType = pMapType;

            _map = pMap;
            
        }

        public void AddMapEntity(MapEntity pEntity)
        {
            _lstEntities.Add(pEntity);
            if (!(pEntity is Tree))
                return;

            // Trees map to cells by rounding X and Z, so a tree at (2.6, 0, 4.4) goes to cell (3,
            // 4). Math.Round sends halves to the even neighbour, so 2.5 becomes 2. Trees outside
            // the grid stay in the list but are not indexed.
            Point p = GetTileFromLocation(pEntity.GetPosition());
            if (p.X < 0 || p.X >= this.Width || p.Y < 0 || p.Y >= this.Height )
                return;
            if (_mapEntities[p.X,p.Y]==null)
            {
                _mapEntities[p.X, p.Y] = new List<MapEntity>();
            }
            _mapEntities[p.X, p.Y].Add(pEntity);
        }
        private Point GetTileFromLocation(BrumeVector pLocation)
        {
            int x = (int)Math.Round(pLocation.X);
            int y = (int)Math.Round(pLocation.Z);
            return new Point(x, y);
        }
        public bool IsValidTilePosition(int x, int y)
        {
            // Only indexes of the grid pass: 0..Width - 1 and 0..Height - 1.
            if (x < -0.5) return false;
            if (y < -0.5) return false;
            if (x >= this.Width) return false;
            if (y >= this.Height) return false;
            return true;
        }
        // returns a point giving location from mouse coordinates, if the point is not a valid position, 
        // it returns a nullified point
        public BrumeVector GetLocationFromMouse(Brume.Brume pBrume)
        {
            BrumeRay ray = pBrume.ActiveCamera.GetRayFromMouse();
            ray.Dir.Normalize();

            // Marches along the normalized mouse ray in 0.1 steps until it reaches or passes Y
            // zero. The hit point is therefore accurate to about one step, and its Y may end
            // slightly below zero. A ray starting at or below zero returns its start point.
            while (ray.Pos.Y > 0)
            {
                ray.Pos += ray.Dir* 0.1f;
            }

            // A margin of 0.5 is accepted on each side, so any X from -0.5 to Width + 0.5 passes.
            if (ray.Pos.X < -0.5 || ray.Pos.Z < -0.5 || ray.Pos.X > this.Width + 0.5 || ray.Pos.Z > this.Height + 0.5)
                return BrumeVector.Empty;
            else return ray.Pos;
        }

        // remove all objects of the map before quitting

        public void Remove(Brume.Brume pBrume)
        {
            // Tiles are removed from the engine first, then every map entity.
            foreach (Tile t in _map)
            {
                t.Remove(pBrume);
            }
            foreach (MapEntity me in this.Entities)
            {
                me.Remove();
            }
        }
    }
}
