/*
 * Base class for projectiles that chase a WorldEntity target, and the constructor registers each
 * one with the engine's projectile manager. Each Update first checks closeness to the target; a
 * hit removes the projectile and then damages the target. It then maps the projectile's X and Z to
 * a grid cell, removing the projectile outside the physic map and removing every map entity in
 * that cell otherwise. _object must be set before the first Update, because every check reads its
 * position.
 */
using System;
using System.Collections.Generic;
using Brume;
using RTSEngine.GameLogic;

namespace RTSEngine
{
namespace Entities
{
    namespace Projectiles
    {

        public abstract class Projectile
        {
            #region Attributs
            protected BrumeObject _object;
            protected WorldEntity _target;
            private int _iDamage;
            #endregion

            #region Propriétés

            /// <summary>
            /// Propriété indiquant les dégâts du projectile
            /// </summary>
            public int Damage
            {
                get { return _iDamage; }
                set { _iDamage = value; }
            }
            /// <summary>
            /// L'objet brume du projectile
            /// </summary>
            public BrumeObject Object
            {
                get { return _object; }
                set {_object = value;}
            }
            /// <summary>
            /// La cible recherchée
            /// </summary>
            public WorldEntity Target
            {
                get { return _target; }
                set { _target = value; }
            }
            #endregion

            #region Constructeur
            public Projectile(WorldEntity pTarget,int pDamage)
            {
                _target = pTarget;
                _iDamage = pDamage;
                // Registration happens in the constructor, so a bare new, as in the towers' Attack
                // methods, is enough to place the projectile in the manager.
                RTSEngineForm.Engine.ProjectilesManager.Add(this);
            }

            #endregion

            #region Methodes
            public virtual void Update(float pElapsedTime,GameMap pGameMap)
            {
                CheckCollision();
                CheckCollisionWithMapEntities(pGameMap);
            }

            /// <summary>
            /// Vérifie collision avec des entites de la map
            /// </summary>
            /// <param name="pGameMap"></param>
            protected void CheckCollisionWithMapEntities(GameMap pGameMap)
            {
                // World X and Z are rounded to the nearest cell, so a position of 3.6, 2.4 maps to
                // cell 4, 2.
                int x = (int)Math.Round(_object.Pos.X);
                int y = (int)Math.Round(_object.Pos.Z);

                // The bounds test runs before MapEntities is indexed.
                if (x < 0 || x >= pGameMap.PhysicMap.Width || y < 0 || y >= pGameMap.PhysicMap.Height)
                {
                    Remove();
                    return;
                }

                // A null cell holds no map entities; in a non-null cell, each entity is removed.
                if (PhysicMap.MapEntities[x, y] != null)
                {
                    foreach (MapEntity mapEntity in PhysicMap.MapEntities[x, y])
                    {
                        mapEntity.Remove();
                    }
                }
            }
            /// <summary>
            /// Vérifie collision avec la target
            /// </summary>
            protected void CheckCollision()
            {
                float x = _object.Pos.X;
                float y = _object.Pos.Z;

                float x2 = _target.Location.X;
                float y2 = _target.Location.Z;
                // This is the squared distance in the XZ plane, truncated to int. With offsets of
                // 0.6 and 0.7 it is 0.85, which becomes 0 and passes the test below, so a hit
                // registers anywhere within one unit.
                int distance = (int)((x - x2) * (x - x2) + (y - y2) * (y - y2));
                // A target whose constitution is already zero or below also counts as hit, so the
                // projectile still ends.
                if(distance < 0.001 || _target.Constitution <=0)
                {
                    Hit(_target);
                }
            }

            /// <summary>
            /// Hit
            /// </summary>
            /// <param name="pTarget"></param>
            protected virtual void Hit(WorldEntity pTarget)
            {
                // The projectile leaves the engine and the manager before the target takes damage.
                Remove();
                _target.Hit(this);
            }
            /// <summary>
            /// Supprime ce projectile
            /// </summary>
            public  void Remove()
            {
                RTSEngineForm.Engine.RemoveObject(_object);
                RTSEngineForm.Engine.ProjectilesManager.Remove(this);
            }
            #endregion
        }
    }
}
}
