/*
 * Tests projectiles by creating them next to monsters on the Default map and letting the form's
 * frames move them. The tree at X 3 serves as a map entity that a splash must spare but that a
 * projectile passing through it removes.
 */
using System.Linq;
using Brume;
using RTSEngine.Entities;
using RTSEngine.Entities.Moveable.MoveableEntities;
using RTSEngine.Entities.Projectiles;
using RTSEngine.GameLogic;
using Xunit;

namespace RTSEngine.Tests
{
    public class ProjectileTests
    {
        [Fact]
        public void SplashHitDamagesEveryUnitInItsRadiusButMapEntities()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            Tree tree = map.PhysicMap.Entities.OfType<Tree>().Single(t => t.X == 3);
            GenericMonster target = Game.Monster(form, 3, 7, 100);
            GenericMonster near = Game.Monster(form, 4.5f, 7, 100);
            GenericMonster far = Game.Monster(form, 6, 7, 100);
            // Starting at the target, the splash lands within two frames: the target loses 10 + 5,
            // near (1.5 away) loses 5, and far (3 away) loses nothing.
            new SplashProjectile(target.Location, target, 10, 2, 5);

            Game.Frames(form, map, 2);

            Assert.Equal(100 - 5 - 10, target.Constitution);
            Assert.Equal(100 - 5, near.Constitution);
            Assert.Equal(100, far.Constitution);
            Assert.True(tree.IsAlive);
        }

        [Fact]
        public void ProjectileRemovesTheTreesOnItsWayAndEndsOffTheMap()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            Tree tree = map.PhysicMap.Entities.OfType<Tree>().Single(t => t.X == 3);
            GenericMonster beyondTree = Game.Monster(form, 3, 9.5f, 1000);
            GenericMonster offMap = Game.Monster(form, -5, 5, 1000);
            // Fired from (3, 6) toward a target at z 9.5, its path crosses the tree at X 3; the
            // tree is removed and the target still takes its 1 damage.
            new MagicalProjectile(new BrumeVector(3, 0, 6), beyondTree, 1);
            // Aimed from x 0.2 at a monster at x -5, this projectile leaves the map and must be
            // dropped from Projectiles.
            Projectile leaving = new MagicalProjectile(new BrumeVector(0.2f, 0, 5), offMap, 1);

            Game.Frames(form, map, 8, 50);

            Assert.DoesNotContain(tree, form.WorldEntitiesManager.WorldEntities);
            Assert.Equal(999, beyondTree.Constitution);
            Assert.DoesNotContain(leaving, form.ProjectilesManager.Projectiles);
        }
    }
}
