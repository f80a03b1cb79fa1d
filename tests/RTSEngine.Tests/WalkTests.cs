/*
 * Tests WalkBehavior path finding on the Default map, and rectangle triggers. GoToPosition fills
 * Destinations with the tiles up to the goal, which the unit consumes as frames move it, and
 * leaves it null when no path exists. Tiles are Points whose X is the map x and whose Y is the map
 * z.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Brume;
using RTSEngine.Entities;
using RTSEngine.Entities.Moveable;
using RTSEngine.Entities.Moveable.MoveableEntities;
using RTSEngine.Entities.Static.Buildings.Towers;
using RTSEngine.GameLogic;
using RTSEngine.Triggers;
using Xunit;

namespace RTSEngine.Tests
{
    public class WalkTests
    {
        [Fact]
        public void MonsterWalksAroundTheTreesToItsGoal()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            GenericMonster monster = Game.Monster(form, 0, 0, 100);
            WalkBehavior walk = new WalkBehavior(monster);

            walk.GoToPosition(15, 15, map);
            // Up to 5000 frames of 40 ms until Destinations empties; after each frame the rounded
            // position must be a walkable tile, so the unit never cuts through a tree cell.
            for (int i = 0; i < 5000 && walk.Destinations.Count > 0; i++)
            {
                Game.Frames(form, map, 1, 40);
                Assert.True(map.Walkable[(int)Math.Round(monster.X), (int)Math.Round(monster.Z)]);
            }

            Assert.Equal(15, monster.X, 1);
            Assert.Equal(15, monster.Z, 1);
        }

        [Fact]
        public void MonsterTakesAnotherPathWhenATowerIsBuiltOnItsWay()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            WalkBehavior walk = new WalkBehavior(Game.Monster(form, 0, 0, 100));
            walk.GoToPosition(15, 15, map);
            // Destinations[1] is the second planned step; a tower built there must make the
            // behaviour replan around it within two frames while keeping (15, 15) as the last
            // step.
            Point blocked = walk.Destinations[1];
            BrumeVector location = new BrumeVector(blocked.X, 0, blocked.Y);

            map.Build(new CanonTower(location, 0), location);
            Game.Frames(form, map, 2);

            Assert.DoesNotContain(blocked, walk.Destinations);
            Assert.Equal(new Point(15, 15), walk.Destinations.Last());
        }

        [Fact]
        public void GoalWalledOffByTreesGivesNoPathAndTheUnitStays()
        {
            RTSEngineForm form = Game.NewForm();
            PhysicMap physicMap = Game.Document(form).GetPhysicMap("Default");
            // Trees on (14, 15) and (15, 14) close both axis neighbours of the corner (15, 15);
            // the test expects no path, so the diagonal (14, 14) is not used as a way in.
            new Tree(form, physicMap, new BrumeVector(14, 0, 15));
            new Tree(form, physicMap, new BrumeVector(15, 0, 14));
            // GameMap is built after the trees are added, so its walkability grid includes them.
            GameMap map = new GameMap(physicMap);
            GenericMonster monster = Game.Monster(form, 0, 0, 100);
            WalkBehavior walk = new WalkBehavior(monster);

            walk.GoToPosition(15, 15, map);
            Game.Frames(form, map, 10);

            Assert.Null(walk.Destinations);
            Assert.Equal(0, monster.X);
            Assert.Equal(0, monster.Z);
        }

        [Fact]
        public void FastPathWalksXFirstThenY()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            WalkBehavior walk = new WalkBehavior(Game.Monster(form, 1, 1, 100));

            // GoToPositionFast steps one tile per entry, first along x and then along z, and
            // leaves out the start tile.
            walk.GoToPositionFast(3, 3, map);

            Assert.Equal(new[] { new Point(2, 1), new Point(3, 1), new Point(3, 2), new Point(3, 3) }, walk.Destinations);
        }

        [Fact]
        public void RectangleTriggerRaisesEnterForUnitsStrictlyInside()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            GenericMonster inside = Game.Monster(form, 3, 3, 100);
            // (2, 4) lies on the rectangle's edge and (8, 8) outside it, so only the monster at
            // (3, 3) raises Enter, and only once over two frames.
            Game.Monster(form, 2, 4, 100);
            Game.Monster(form, 8, 8, 100);
            RectangleAreaTrigger trigger = new RectangleAreaTrigger(2, 2, 4, 4);
            List<MoveableEntity> entered = new List<MoveableEntity>();
            trigger.Enter += e => entered.Add(e);

            Game.Frames(form, map, 2);

            Assert.Equal(new MoveableEntity[] { inside }, entered);
        }
    }
}
