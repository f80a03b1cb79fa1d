/*
 * Tests towers, the projectiles they fire and their range overlays by placing towers and monsters
 * on the Default map and running a set number of 100 ms frames. Monsters from Game.Monster belong
 * to owner 1, so towers built with owner 0 treat them as enemies. The damage asserts use exact
 * sums, so they fix the direct and splash damage of each projectile type.
 */
using System.Drawing;
using System.Linq;
using Brume;
using RTSEngine.Entities.Moveable.MoveableEntities;
using RTSEngine.Entities.Projectiles;
using RTSEngine.Entities.Static.Buildings.Towers;
using RTSEngine.GameLogic;
using RTSEngine.GUI;
using Xunit;

namespace RTSEngine.Tests
{
    public class TowerTests
    {
        [Fact]
        public void MonsterWithNoRemovedHandlerKilledByACanonTowerLeavesTheGame()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            // No Removed handler is attached to the monster; a 20-constitution monster killed by
            // the canon must still leave WorldEntities.
            new CanonTower(new BrumeVector(5, 0, 5), 0);
            GenericMonster monster = Game.Monster(form, 5, 7, 20);

            Game.Frames(form, map, 30);

            Assert.False(monster.IsAlive);
            Assert.DoesNotContain(monster, form.WorldEntitiesManager.WorldEntities);
        }

        [Fact]
        public void DestroyedTowerAndCancelledPreviewStopFiring()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            Game.Monster(form, 5, 7, 1000);
            CanonTower destroyed = new CanonTower(new BrumeVector(5, 0, 5), 0);
            form.ActiveCamera = new BrumeCamera(form, "camera");
            GuiManager gui = new GuiManager();
            // A MagicTower armed as the build preview; after cancelling it, it must no more fire
            // than the destroyed tower does.
            gui.BuildManager.CurrentBuilding = new MagicTower(new BrumeVector(5, 0, 6), 0);
            Game.Frames(form, map, 1);

            // 250 is a CanonTower's whole constitution, as the life-bar test shows where 125
            // halves its bar, so this hit destroys the tower and 30 frames then produce no
            // projectile.
            destroyed.Hit(250);
            gui.BuildManager.CancelBuilding();
            Game.Frames(form, map, 30);

            Assert.DoesNotContain(form.WorldEntitiesManager.WorldEntities, e => e is Tower);
            Assert.Empty(form.ProjectilesManager.Projectiles);
        }

        [Fact]
        public void CanonBulletTakesItsDamageAndItsSplashOffTheTarget()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            new CanonTower(new BrumeVector(5, 0, 5), 0);
            GenericMonster monster = Game.Monster(form, 5, 7, 100);

            Game.Frames(form, map, 25);

            // One canon bullet lands within 25 frames: 22 direct damage plus 1 splash, since the
            // target stands inside its own splash.
            Assert.Equal(100 - 22 - 1, monster.Constitution);
        }

        [Fact]
        public void CanonTowerFiresAlongItsCrossWithinHalfItsRangeOnceReloaded()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            new CanonTower(new BrumeVector(5, 0, 5), 0);
            GenericMonster monster = Game.Monster(form, 5, 12, 1000);

            // No shot in the first 21 frames, even though (5, 12) lies on the tower's cross.
            Game.Frames(form, map, 21);
            Assert.Empty(form.ProjectilesManager.Projectiles);

            // (7, 8) is off the cross, and (5, 16) is on it but 11 away, so neither draws a shot;
            // (15, 5) is on the cross 10 away and is shot at within one frame.
            monster.Location = new BrumeVector(7, monster.Y, 8);
            Game.Frames(form, map, 3);
            monster.Location = new BrumeVector(5, monster.Y, 16);
            Game.Frames(form, map, 3);
            Assert.Empty(form.ProjectilesManager.Projectiles);

            monster.Location = new BrumeVector(15, monster.Y, 5);
            Game.Frames(form, map, 1);
            Assert.IsType<CanonBulletProjectile>(Assert.Single(form.ProjectilesManager.Projectiles));
        }

        [Fact]
        public void TowerOfAnotherPlayerShootsHisEnemiesNotHisOwnUnits()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            // Owner 1 tower: the monster from Game.Monster is owner 1 and so its own, while the
            // one created with owner 0 is its enemy.
            new CanonTower(new BrumeVector(5, 0, 5), 1);
            GenericMonster own = Game.Monster(form, 2, 5, 100);
            GenericMonster enemy = form.MonstersMaker.CreateMonster("Orc", new BrumeVector(7, 0, 5), 0, 100);

            Game.Frames(form, map, 30);

            Assert.Equal(100, own.Constitution);
            Assert.True(enemy.Constitution < 100);
        }

        [Fact]
        public void MagicTowerHitLeavesAnExplosionThatRemovesItselfOnceGrown()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            form.ActiveCamera = new BrumeCamera(form, "camera");
            new MagicTower(new BrumeVector(5, 0, 5), 0);
            GenericMonster monster = Game.Monster(form, 7, 7, 1000);

            // After 22 frames one magical projectile is in flight; three more frames let it hit
            // for 16 and leave a LightBlue explosion, which one more 100 ms frame removes.
            Game.Frames(form, map, 22);
            Assert.IsType<MagicalProjectile>(Assert.Single(form.ProjectilesManager.Projectiles));
            Game.Frames(form, map, 3);

            Assert.Equal(1000 - 16, monster.Constitution);
            BrumeObject explosion = form.Objects.Single(o => o.RenderStates.AmbientLight == Color.LightBlue);
            form.RenderFrame(100);
            Assert.DoesNotContain(explosion, form.Objects);
        }

        [Fact]
        public void GenericTowerFiresTheProjectileItIsNamed()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            // The range and projectile classes are given by full type name; the test expects the
            // tower to build a MagicalProjectile whose damage is the last argument, 7, against a
            // monster 3 tiles away on its cross.
            new GenericTower(new BrumeVector(5, 0, 2), 0, 500, 3, 100, typeof(CrossRange).FullName,
                typeof(MagicalProjectile).FullName, "tower.x", 0.01f, 7);
            Game.Monster(form, 5, 5, 1000);

            Game.Frames(form, map, 7);

            Projectile projectile = Assert.Single(form.ProjectilesManager.Projectiles);
            Assert.IsType<MagicalProjectile>(projectile);
            Assert.Equal(7, projectile.Damage);
        }

        [Fact]
        public void HitBuildingShrinksItsLifeBarThenFreesItsFootprint()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            BrumeVector location = new BrumeVector(5, 0, 5);
            // A 2 by 2 footprint at (5, 5) covers tiles 5 and 6 on both axes.
            CanonTower tower = new CanonTower(location, 0) { Width = 2, Height = 2 };
            BrumeObject lifeBar = form.Objects.Single(o => o.Name == "constitution");
            map.Build(tower, location);

            // 125 of the tower's 250 constitution leaves half, so the life bar's XSize is 0.5
            // while the footprint stays blocked.
            tower.Hit(new MagicalProjectile(location, tower, 125));
            Assert.Equal(0.5f, lifeBar.XSize);
            Assert.False(map.Walkable[6, 6]);

            // The second hit destroys the tower: each footprint tile is freed and walkable again,
            // and the life-bar object is removed.
            tower.Hit(new MagicalProjectile(location, tower, 125));
            Assert.Null(GameMap.GetBuildingAtLocation(5, 5));
            Assert.Null(GameMap.GetBuildingAtLocation(6, 6));
            Assert.True(map.Walkable[5, 5]);
            Assert.True(map.Walkable[6, 6]);
            Assert.DoesNotContain(lifeBar, form.Objects);
        }

        [Fact]
        public void CircularRangeGrowsToItsDistanceThenHides()
        {
            RTSEngineForm form = Game.NewForm();
            form.ActiveCamera = new BrumeCamera(form, "camera");
            MagicTower tower = new MagicTower(new BrumeVector(5, 0, 5), 0);
            // ShowRange adds the overlay as the last object; each 100 ms frame grows it by about 1
            // until it reaches the range distance, between 10 and 11, where it stops growing.
            tower.Range.ShowRange();
            BrumeObject overlay = form.Objects.Last();

            for (int i = 0; i < 5; i++)
                form.RenderFrame(100);
            Assert.Equal(5, overlay.Size, 2);
            for (int i = 0; i < 10; i++)
                form.RenderFrame(100);
            Assert.InRange(overlay.Size, 10, 11);
            float size = overlay.Size;
            form.RenderFrame(100);
            Assert.Equal(size, overlay.Size);

            // HideRange removes the overlay from the form.
            tower.Range.HideRange();
            Assert.DoesNotContain(overlay, form.Objects);
        }
    }
}
