/*
 * Runs the placement of a building chosen in the GUI. While CurrentBuilding holds a preview, each
 * Update moves it to the mouse's grid cell. A right click cancels, and a left click outside the
 * GUI asks the ValidatingConstruction handlers and then builds. Building creates a new instance at
 * the cell, hands it to the map and raises ConstructionEnd. The preview stays current, so further
 * clicks can place more.
 */
using System.Collections.Generic;
using RTSEngine.Entities.Static.Buildings;
using RTSEngine.Utils;
using Brume;
using RTSEngine.Entities;
using RTSEngine.Entities.Static.Buildings.Towers;

namespace RTSEngine.GUI
{
    public class BuildManager
    {
        private Building _currentBuilding;

        
        public Building CurrentBuilding
        {
            get { return _currentBuilding; }
            set { _currentBuilding = value; }
        }

        public delegate void ValidatingConstructionHandler(Building pBuilding, System.ComponentModel.CancelEventArgs e);
        public event ValidatingConstructionHandler ValidatingConstruction;

        public delegate void ConstructionInfoHandler(Building pBuilding);
        public event ConstructionInfoHandler ConstructionEnd;
    
        public void Update(GameLogic.GameMap pGameMap, GuiManager pGuiManager)
        {
            if (CurrentBuilding == null) return;

            if (BrumeMouse.IsRightButtonPressed())
            {
                CancelBuilding();
            }
            else
            {
                BrumeVector pos = pGameMap.PhysicMap.GetLocationFromMouse(RTSEngineForm.Engine);
                // BrumeVector.Empty means the mouse is off the map: nothing to place this frame.
                if (pos == BrumeVector.Empty) return;
                // Casting truncates toward zero, so 3.8 becomes 3.
                pos.X = (int)pos.X;
                pos.Z = (int)pos.Z;
                // Height is flattened to the ground plane, so the preview and the new building sit
                // at Y zero.
                pos.Y = 0;

                CurrentBuilding.UpdatePreviewPosition(pos);
                if (BrumeMouse.IsLeftButtonPressed() && !pGuiManager.IsMouseInGUI())
                {
                    System.ComponentModel.CancelEventArgs ce = new System.ComponentModel.CancelEventArgs();
                    // Handlers may set Cancel to veto the placement.
                    if (ValidatingConstruction != null)
                        ValidatingConstruction(CurrentBuilding, ce );
                    if (!ce.Cancel)
                    {
                        BuildTower(pGameMap, pos);
                    }
                }
            }
        }
        private void BuildTower(GameLogic.GameMap pGameMap, BrumeVector pLocation)
        {
            // The preview's ToString result is passed to TypeInvoker together with the location
            // and 0, and the object it returns is what gets built. The preview itself is never
            // placed on the map.
            string strType = _currentBuilding.ToString();
            // A refused location returns before anything is created or any event is raised.
            if (!pGameMap.CanBuild(_currentBuilding, pLocation)) return;

            Building b = (Building)TypeInvoker.InvokeConstructor(strType, pLocation, 0);
            
            pGameMap.Build(b, pLocation);
            if (ConstructionEnd != null)
                ConstructionEnd(b);
        }

        // cancels the construction
        public void CancelBuilding()
        {
            if (CurrentBuilding == null) return;
            // Removes the preview model and clears the field, so Update returns at once until a
            // new building is set.
            CurrentBuilding.Remove();
            CurrentBuilding=null;
        }


    }
}
