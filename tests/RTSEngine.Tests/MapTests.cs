/*
 * Checks map loading and saving through MapDocument and GameMap, texture-index parsing and the
 * reading of monster definitions. The Default map in the tests' Maps folder is expected to be 16
 * by 16, to hold at least one entity of each decoration type, and to have tree cells that are
 * neither walkable nor buildable. The save test writes into a fresh temporary folder, so the map
 * it reads back can only come from SaveMap, and deletes that folder afterwards.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using Brume;
using RTSEngine.Entities;
using RTSEngine.Entities.Moveable.MoveableEntities;
using RTSEngine.Entities.Static.Buildings.Towers;
using RTSEngine.GameLogic;
using Xunit;

namespace RTSEngine.Tests
{
    public class MapTests
    {
        [Fact]
        public void DefaultMapBuildsItsEntitiesByTypeAndBlocksTheTreeCells()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);

            Assert.Equal(16, map.PhysicMap.Width);
            Assert.Equal(16, map.PhysicMap.Height);
            Assert.Equal(16 * 16, map.PhysicMap.Map.Length);
            Assert.Contains(map.PhysicMap.Entities, e => e is Grass);
            Assert.Contains(map.PhysicMap.Entities, e => e is NiceFlower);
            Assert.Contains(map.PhysicMap.Entities, e => e is Flower);
            Assert.Contains(map.PhysicMap.Entities, e => e is RedThing);
            // The tree's X and Z are cast to int to get its tile; Walkable is indexed [x, z].
            Tree tree = map.PhysicMap.Entities.OfType<Tree>().First();
            int x = (int)tree.X, y = (int)tree.Z;
            Assert.False(map.Walkable[x, y]);
            Assert.False(map.CanBuild(new CanonTower(tree.Location, 0), tree.Location));
            Assert.True(map.Walkable[0, 0]);
            Assert.True(map.Walkable[15, 15]);
            // Valid tile indices run from 0 to 15, so 16 on either axis is out.
            Assert.True(map.PhysicMap.IsValidTilePosition(15, 15));
            Assert.False(map.PhysicMap.IsValidTilePosition(16, 0));
            Assert.False(map.PhysicMap.IsValidTilePosition(0, 16));
        }

        [Fact]
        public void MapSavedIntoTheMapsFolderLoadsBackTheSame()
        {
            RTSEngineForm form = Game.NewForm();
            PhysicMap map = Game.Document(form).GetPhysicMap("Default");
            // A random name gives a new empty folder; it ends with a separator like the folder
            // Game.Document sets.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            MapDocument document = new MapDocument(form) { MapsFolder = folder };

            document.SaveMap(map);
            PhysicMap loaded = document.GetPhysicMap("Default");

            // Tiles are compared by texture index in the enumeration order of Map, and entities by
            // type name plus X and Z in list order, so a save that reordered entities would fail.
            Assert.Equal(map.Map.Cast<Tile>().Select(t => t.IndexTexture), loaded.Map.Cast<Tile>().Select(t => t.IndexTexture));
            Assert.Equal(map.Entities.Select(e => e.GetType().FullName + e.GetPosition().X + "," + e.GetPosition().Z),
                loaded.Entities.Select(e => e.GetType().FullName + e.GetPosition().X + "," + e.GetPosition().Z));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TextureIndexIsTheNumberThatEndsTheFileName()
        {
            // The index is the run of digits that ends the name, with or without a path or
            // extension: grass3.jpg gives 3, grass12 gives 12, and a name with no trailing number
            // gives -1.
            Assert.Equal(3, Tile.GetTextureIndex("Maps/grass3.jpg"));
            Assert.Equal(12, Tile.GetTextureIndex("grass12"));
            Assert.Equal(-1, Tile.GetTextureIndex("grass.jpg"));
        }

        [Fact]
        public void MonstersMakerReadsEveryDefinition()
        {
            RTSEngineForm form = Game.NewForm();

            form.MonstersMaker.Initialize();

            // Assert.Equal on sequences also compares order, so the keys must come back as Orc,
            // then Spider.
            Assert.Equal(new[] { "Orc", "Spider" }, form.MonstersMaker.MonstersDefinition.Keys);
            Assert.Equal(10f, form.MonstersMaker.MonstersDefinition["Orc"].SpeedMax);
            Assert.Equal(1, form.MonstersMaker.MonstersDefinition["Spider"].RotationType);
            Assert.True(form.MonstersMaker.MonstersDefinition["Spider"].Lighted);

            // A monster built directly with Color.Red must add exactly one form object with that
            // ambient light, which is how the test finds it.
            new GenericMonster(new BrumeVector(1, 0, 1), 1, 10, 10, "orc.x", true, Color.Red, 0.5f, "walk", 0);
            Assert.Single(form.Objects, o => o.RenderStates.AmbientLight == Color.Red);
        }
    }
}
