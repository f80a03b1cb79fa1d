/*
 * Keeps the grid-level game state: which building covers each cell and which cells can be walked
 * on, sized from a PhysicMap. Building, checking and removing all walk a building's Width by
 * Height footprint from a truncated X and Z corner. The grids and the building and entity lists
 * are static, so every GameMap instance and the static helpers share them. Constructing a new
 * GameMap replaces both grids.
 */
using System;
using System.Collections.Generic;
using Brume;
using RTSEngine.Entities;
using RTSEngine.Triggers;
using RTSEngine.Entities.Static.Buildings;

namespace RTSEngine.GameLogic
{
    /// <summary>
    /// Class de manipulation de la logique de la map,
    /// qui renferme les batiments construits.
    /// </summary>
    public class GameMap
    {
        /// <summary>
        /// This list is static; the instance property below reads and writes the single list shared
        /// by all instances.
        /// </summary>
        private static List<Building> _lstBuildings = new List<Building>();
        public List<Building> Buildings
        {
            get { return GameMap._lstBuildings; }
            set { GameMap._lstBuildings = value; }
        }

        private PhysicMap _physicMap;
        public PhysicMap PhysicMap
        {
            get { return _physicMap; }
            set { _physicMap = value; }
        }
        /// <summary>
        /// Static list of buildings and other entities. Build adds to it; RemoveBuilding and
        /// RemoveEntity take items out.
        /// </summary>
        private static List<WorldEntity> _lstEntities = new List<WorldEntity>();

        /// <summary>
        /// Maps each cell to its building, with null meaning free. Every cell of a footprint points
        /// to the same building.
        /// </summary>
        private static Building[,] _buildings;

        /// <summary>
        /// Table de passage, pour savoir les cases où l'on peut marcher, et les
        /// cases où l'on ne peut pas (maisons, bâtiments, portes...)
        /// </summary>
        private static bool[,] _Walkable;
        public bool[,] Walkable
        {
            get { return GameMap._Walkable; }
            set { GameMap._Walkable = value; }
        }

        /// <summary>
        /// Renvoi le bâtiment à la position souhaitée.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static Building GetBuildingAtLocation(int x, int y)
        {
            // Returns null for an empty cell. An index outside the grid throws
            // IndexOutOfRangeException.
            return _buildings[x, y];
        }

        public GameMap(PhysicMap pPhysicMap)
        {
            _physicMap = pPhysicMap;
            // The grid is sized from the physic map's width and height, X first and then Z.
            _buildings = new Building[_physicMap.Width, _physicMap.Height];
            _Walkable = new bool[_physicMap.Width, _physicMap.Height];
            BrumeLog.log("physicMap : width = " + pPhysicMap.Width + " height = " + pPhysicMap.Height);
            for (int x = 0; x < _physicMap.Width; x++)
            {
                for (int y = 0; y < _physicMap.Height; y++)
                {
                    _Walkable[x, y] = true;
                }
            }
            BrumeLog.log("fill walkable OK");
            // Only Tree entities block cells. Each tree is snapped to the nearest cell by
            // rounding, so X 3.6 and Z 7.2 give cell (4, 7). Trees outside the grid are skipped.
            foreach (Entities.MapEntity entity in PhysicMap.Entities)
            {
                if (entity is Entities.Tree)
                {
                    int x = (int)Math.Round(entity.X);
                    int y = (int)Math.Round(entity.Z);
                    if (x < 0 || x >= pPhysicMap.Width || y < 0 || y >= pPhysicMap.Height)
                    {
                        continue;
                    }
                    _Walkable[x, y] = false;
                }
            }
        }

        /// <summary>
        /// Construire une tour sur la map.
        /// </summary>
        /// <param name="building"></param>
        /// <param name="pLocation"></param>
        public void Build(Building building,
         BrumeVector pLocation)
        {
            // The cast truncates toward zero, so X 2.9 and Z 5.1 with a 2 by 2 building fill cells
            // 2-3 by 5-6. Build does no bounds check; CanBuild is the method that verifies the
            // footprint lies inside the grid.
            int x = (int)pLocation.X;
            int y = (int)pLocation.Z;
            for (int i = x; i < x + building.Width; i++)
            {
                for (int j = y; j < y + building.Height; j++)
                {
                    _buildings[i, j] = building;
                    _Walkable[i, j] = false;
                }
            }
            _lstBuildings.Add(building);
            _lstEntities.Add(building);
        }

        /// <summary>
        /// Est ce que l'on peut construire à l'endroit où l'on a demandé
        /// de construire?
        /// </summary>
        /// <param name="building"></param>
        /// <param name="pLocation"></param>
        /// <returns></returns>
        public bool CanBuild(Building building,
            BrumeVector pLocation)
        {
            // Uses the same truncated corner as Build, so a check and a build at the same location
            // cover the same cells. A building with zero Width or Height passes, because no cell
            // is tested.
            int x = (int)pLocation.X;
            int y = (int)pLocation.Z;
            for (int i = x; i < x + building.Width; i++)
            {
                for (int j = y; j < y + building.Height; j++)
                {
                    if (i < 0 || i >= _buildings.GetLength(0) || j < 0 || j >= _buildings.GetLength(1))
                        return false;
                    if (_buildings[i, j] != null)
                        return false;
                    // Trees are read from the physic map's per-cell lists, not from Walkable.
                    // Other entity types in a cell do not block building.
                    if (RTSEngine.PhysicMap.MapEntities[i, j] != null)
                    {
                        foreach (var item in RTSEngine.PhysicMap.MapEntities[i, j])
                        {
                            if (item is RTSEngine.Entities.Tree)
                                return false;
                        }
                    }
                }
            }
            return true;
        }

        public void Update(Brume.Brume pBrume, float pElapsedTime)
        {

        }

        /// <summary>
        /// Frees every cell of the building's footprint, as Build took them.
        /// </summary>
        public static void RemoveBuilding(Building pBuilding)
        {
            _lstBuildings.Remove(pBuilding);
            _lstEntities.Remove(pBuilding);
            // Uses the building's own X and Z, truncated. This clears the cells Build filled only
            // when those values equal the location that was passed to Build.
            for (int i = (int)pBuilding.X; i < (int)pBuilding.X + pBuilding.Width; i++)
            {
                for (int j = (int)pBuilding.Z; j < (int)pBuilding.Z + pBuilding.Height; j++)
                {
                    GameMap._buildings[i, j] = null;
                    GameMap._Walkable[i, j] = true;
                }
            }
        }

        /// <summary>
        /// Only drops the entity from the list; the grid cells are not touched.
        /// </summary>
        public static void RemoveEntity(WorldEntity pEntity)
        {
            _lstEntities.Remove(pEntity);
        }
    }
}
