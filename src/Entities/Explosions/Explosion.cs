namespace RTSEngine.Entities.Explosions
{
    /// <summary>
    /// Generic class for explosion 
    /// </summary>
    public abstract class Explosion
    {
        /// <summary>
        /// Base type for visual explosion effects.
        /// </summary>
        protected Explosion()
        {
            
        }
        

    }
}
