using System.IO;
using System.Windows.Forms;
using Brume;
using RTSEngine.Entities.Moveable.MoveableEntities;
using RTSEngine.GameLogic;

// Every test builds its own RTSEngineForm, and RTSEngineForm.Engine is shared.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RTSEngine.Tests
{
    /// <summary>
    /// A game joined as the window joins it: a new RTSEngineForm, the "Default" map of the tests'
    /// Maps folder, and frames run through the form's own loop.
    /// </summary>
    static class Game
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(Game).Assembly.Location);

        public static RTSEngineForm NewForm()
        {
            Directory.SetCurrentDirectory(Folder);
            BrumeMouse.Buttons = MouseButtons.None;
            return new MapForm();
        }

        public static MapDocument Document(RTSEngineForm pForm)
        {
            return new MapDocument(pForm) { MapsFolder = Path.Combine(Folder, "Maps") + Path.DirectorySeparatorChar };
        }

        public static GameMap LoadMap(RTSEngineForm pForm)
        {
            return new GameMap(Document(pForm).GetPhysicMap("Default"));
        }

        /// <summary>
        /// Runs the form's own frames on the given map.
        /// </summary>
        public static void Frames(RTSEngineForm pForm, GameMap pMap, int pCount, float pElapsedTime = 100)
        {
            ((MapForm)pForm).Map = pMap;
            for (int i = 0; i < pCount; i++)
                pForm.RenderFrame(pElapsedTime);
        }

        /// <summary>
        /// An enemy (owner 1) made by the form's MonstersMaker, standing on the ground at (x, z).
        /// </summary>
        public static GenericMonster Monster(RTSEngineForm pForm, float x, float z, int pConstitution)
        {
            if (pForm.MonstersMaker.MonstersDefinition.Count == 0)
                pForm.MonstersMaker.Initialize();
            return pForm.MonstersMaker.CreateMonster("Orc", new BrumeVector(x, 0, z), 1, pConstitution);
        }
    }

    /// <summary>
    /// The window, handed the map a test loaded instead of the one GameInit would load.
    /// </summary>
    class MapForm : RTSEngineForm
    {
        public GameMap Map
        {
            set { _gameMap = value; }
        }
    }
}
