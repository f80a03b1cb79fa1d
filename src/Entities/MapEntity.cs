/*
 * Places an entity on the map. The constructor stores its location and registers it with the
 * owning PhysicMap. Subclasses build the 3D model in _model and keep it in step with the location.
 * Removal takes the model out of its engine before the WorldEntity removal runs.
 */
using System;
using System.Collections.Generic;
using Brume;

namespace RTSEngine.Entities
{
    public class MapEntity : WorldEntity
    {
        // 3D Object
        protected BrumeLightedObject _model;
          

        /// <summary>
        /// This runs before any subclass constructor body, so the entity is registered with the map
        /// while _model is still unset.
        /// </summary>
        public MapEntity(PhysicMap pMapOwner, BrumeVector pPosition)
        {
            _Location = pPosition;
            pMapOwner.AddMapEntity(this);
        }

        public virtual void SetPosition(BrumeVector pPosition)
        {
            _Location = pPosition;
        }

        public virtual BrumeVector GetPosition()
        {
            return _Location;
        }

        /// <summary>
        /// A subclass must have assigned _model before this is called.
        /// </summary>
        public void HighLightForEditor()
        {
            _model.ShowBoundingVolumes = true;
        }

        public void UnHighLightForEditor()
        {
            _model.ShowBoundingVolumes = false;
        }

        /// <summary>
        /// Supprimer l'entité du monde
        /// </summary>
        public override void Remove()
        {
            _model.brume.RemoveObject(_model);
            base.Remove();
        }


        /// <summary>
        /// Afficher une explosion et supprimer l'entité
        /// </summary>
        public virtual void Destroy()
        {
        }

        
    }

}
