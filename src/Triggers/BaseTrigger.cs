/*
 * An abstract trigger that registers itself with the engine's trigger manager when constructed. On
 * each Update it raises Enter for every moveable world entity that the subclass's IsInTrigger
 * accepts.
 */
using RTSEngine.Entities;
using RTSEngine.Entities.Moveable;

namespace RTSEngine.Triggers
{
    public abstract class BaseTrigger
    {
        public delegate void MoveableEntityHandler(MoveableEntity pMoveableEntity);
        public event MoveableEntityHandler Enter;

        /// <summary>
        /// This runs before the subclass constructor body, so the trigger is registered before any
        /// subclass fields are set.
        /// </summary>
        public BaseTrigger()
        {
            RTSEngineForm.Engine.TriggersManager.Add(this);
        }

        protected abstract bool IsInTrigger(MoveableEntity pMoveableEntity);

        public virtual void Update()
        {
            foreach (WorldEntity worldEntity in RTSEngineForm.Engine.WorldEntitiesManager.WorldEntities)
            {
                if (worldEntity is MoveableEntity)
                {
                    if (IsInTrigger((MoveableEntity)worldEntity))
                    {
                        // Copying the event to a local keeps the null check and the call on the
                        // same delegate. Enter fires on every Update while an entity is inside,
                        // not only on its first entry.
                        MoveableEntityHandler handler = Enter;
                        if (handler != null)
                            handler((MoveableEntity)worldEntity);
                    }
                }
            }
        }
    }
}
