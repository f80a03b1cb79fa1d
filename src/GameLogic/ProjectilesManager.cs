/*
 * Holds the active projectiles. Additions and removals are queued and applied only after every
 * projectile has been updated, so the list is never changed inside the foreach loop, which would
 * throw InvalidOperationException.
 */
using System.Collections.Generic;
using RTSEngine.Entities.Projectiles;

namespace RTSEngine.GameLogic
{
    ///<summary>
    ///Manage the projectiles in the game
    ///</summary>
    public class ProjectilesManager
    {
        private List<Projectile> _lstProjectiles = new List<Projectile>();
        
        public List<Projectile> Projectiles
        {
            get { return _lstProjectiles; }
        }

        List<Projectile> _lstObjectToAdd = new List<Projectile>();
        List<Projectile> _lstObjectToRemove = new List<Projectile>();

        /// <summary>
        /// Add a projectile
        /// </summary>
        /// <param name="pProjectile">Projectile to add</param>
        public void Add(Projectile pProjectile)
        {
            // A projectile added here is not updated until the next Update after it has been
            // merged in.
            _lstObjectToAdd.Add(pProjectile);
        }

        /// <summary>
        /// Remove a projectile
        /// </summary>
        /// <param name="pProjectile"></param>
        public void Remove(Projectile pProjectile)
        {
            _lstObjectToRemove.Add(pProjectile);
        }

        public void Update(float pElapsedTime, GameMap pGameMap)
        {
            foreach(Projectile projectile in _lstProjectiles)
            {
                projectile.Update(pElapsedTime, pGameMap);
            }

            //Add and removeing entities
            _lstProjectiles.AddRange(_lstObjectToAdd);
            // Removals run after additions, so a projectile both added and removed in the same
            // frame ends up gone. List.Remove drops only the first match and ignores items that
            // are not in the list.
            foreach (Projectile projectile in _lstObjectToRemove)
            {
                _lstProjectiles.Remove(projectile);
            }

            // Both queues are emptied so that nothing is applied twice.
            _lstObjectToAdd.Clear();
            _lstObjectToRemove.Clear();
        }





    }
}
