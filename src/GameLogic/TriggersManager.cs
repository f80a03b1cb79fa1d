/*
 * Holds the active triggers and runs each of them once per Update. Add and Remove only queue
 * changes, which Update applies after the run, so a trigger added during a frame first runs on the
 * next call.
 */
using System.Collections.Generic;
using RTSEngine.Entities;
using RTSEngine.Triggers;
using RTSEngine.Utils;

namespace RTSEngine.GameLogic
{
    public class TriggersManager
    {
        #region BaseTriggers

        private List<BaseTrigger> _lstBaseTriggers = new List<BaseTrigger>();

        public List<BaseTrigger> BaseTriggers
        {
            get { return _lstBaseTriggers; }
        }

        

        private List<BaseTrigger> _lstObjectToAdd = new List<BaseTrigger>();
        private List<BaseTrigger> _lstObjectToRemove = new List<BaseTrigger>();


        public void Add(BaseTrigger pBaseTrigger)
        {
            _lstObjectToAdd.Add(pBaseTrigger);
        }

        public void Remove(BaseTrigger pBaseTrigger)
        {
            _lstObjectToRemove.Add(pBaseTrigger);
        }

        #endregion
        public void Update(float pElapsedTime, GameMap pGameMap)
        {
            foreach(BaseTrigger oBaseTrigger in _lstBaseTriggers) 
            {
                oBaseTrigger.Update();
            }
            // Changes are applied after the loop because altering a List while a foreach walks it
            // throws InvalidOperationException. Adds go in before removes, so a trigger queued for
            // both in one frame is added and then removed again.
            _lstBaseTriggers.AddRange(_lstObjectToAdd);
            foreach (BaseTrigger oBaseTrigger in _lstObjectToRemove)
            {
                _lstBaseTriggers.Remove(oBaseTrigger);
            }
            _lstObjectToAdd.Clear();
            _lstObjectToRemove.Clear();
        }


    }
}
