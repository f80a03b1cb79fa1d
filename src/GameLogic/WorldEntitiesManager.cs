using System.Collections.Generic;
using RTSEngine.Entities;

namespace RTSEngine.GameLogic
{
    /// <summary>
    /// Manage the lists of world entity
    /// </summary>
    public class WorldEntitiesManager
    {
        /// <summary>
        /// Returns the live list. Entities queued with Add or Remove show up in it only after the
        /// next Update.
        /// </summary>
        public List<WorldEntity> WorldEntities
        {
            get { return _lstWorldEntities; }
        }

        List<WorldEntity> _lstObjectToAdd = new List<WorldEntity>();
        List<WorldEntity> _lstObjectToRemove = new List<WorldEntity>();
        List<WorldEntity> _lstWorldEntities = new List<WorldEntity>();

        /// <summary>
        /// Add a world entity
        /// </summary>
        /// <param name="pWorldEntity">World Entity to add</param>
        public void Add(WorldEntity pWorldEntity)
        {
            _lstObjectToAdd.Add(pWorldEntity);
        }

        /// <summary>
        /// Remove a world entity
        /// </summary>
        /// <param name="pWorldEntity"></param>
        public void Remove(WorldEntity pWorldEntity)
        {
            _lstObjectToRemove.Add(pWorldEntity);
        }

        public void Update(GameMap pGameMap, float pElapsedTime)
        {
            foreach (WorldEntity entity in _lstWorldEntities)
            {
                entity.Update(pGameMap, pElapsedTime);
            }

            //Add and removeing entities
            _lstWorldEntities.AddRange(_lstObjectToAdd);
            foreach (WorldEntity entity in _lstObjectToRemove)
            {
                _lstWorldEntities.Remove(entity);
            }

            _lstObjectToAdd.Clear();
            _lstObjectToRemove.Clear();
        }
    }
}
