/*
 * One decision step for a tower. It returns while the tower is reloading, looks for the closest
 * enemy in range when there is no living target, and then attacks.
 */
using System;
using System.Collections.Generic;
using RTSEngine.GameLogic;

namespace RTSEngine.Entities.Static.Buildings.Towers
{
    /// <summary>
    /// Towers Artificial Intelligence
    /// </summary>
    public class TowersAI
    {
        public static void UpdateTowerAI(Tower pTower, GameMap pGameMap)
        {
            //If the tower is reloading
            if (pTower.CurrentCoolDown > 0)
                return;

            //search the closest enemy
            if(pTower.Target == null || pTower.Target.Constitution <= 0)
            {
                //get enemies
                WorldEntity enemy = pTower.Range.GetClosestEnnemyInRange(pTower,GetListOfEnnemies(pGameMap, pTower.OwnerId));
                // With no enemy in range, the tower does not attack and its cooldown stays
                // unchanged.
                if (enemy == null) return;
                pTower.Target = enemy;
            }

            //attack
            pTower.Attack();
               

        }

        /// <summary>
        /// Scans every world entity and keeps those that AlliancesManager reports as enemies of the
        /// given owner id; map entities are not filtered out here.
        /// </summary>
        static List<WorldEntity> GetListOfEnnemies(GameMap pGameMap, int pId)
        {
            List<WorldEntity> lstEnemy = new List<WorldEntity>();
            foreach(WorldEntity entity in RTSEngineForm.Engine.WorldEntitiesManager.WorldEntities)
            {
                if (AlliancesManager.IsEnnemies(entity.OwnerId, pId)) lstEnemy.Add(entity);
            }

            return lstEnemy;
        }

    }
}
