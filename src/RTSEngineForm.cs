/*
 * The game's main window, built on the Brume engine class. It publishes itself as the static
 * Engine when constructed, and other classes reach the managers and the map through that field.
 * GameInit loads the map, camera, sun and GUI and then spawns the monsters. Each frame, MoveScene
 * updates world entities, projectiles and triggers in that order before the base engine runs, and
 * AfterRendering updates the GUI.
 */
using Brume;
using System.Windows.Forms;
using RTSEngine.Entities.Moveable;
using RTSEngine.Entities.Moveable.MoveableEntities;
using RTSEngine.Environments;
using RTSEngine.GameLogic;
using RTSEngine.GUI;
using RTSEngine.GUI.Camera;

namespace RTSEngine
{
    public class RTSEngineForm : Brume.Brume
    {

        /// <summary>
        /// Set in the constructor; any code that reads it before then gets null.
        /// </summary>
        public static RTSEngineForm Engine;

        private BrumeVector initialCameraPos = new BrumeVector(2, 14, -1.5f);

        /// <summary>
        /// Loaded from the "Default" map by GameInit; the managers receive null until then.
        /// </summary>
        protected GameMap _gameMap = null;

        private MonstersMaker monstersMaker = new MonstersMaker();

        private GuiManager _guiManager = new GuiManager();

        #region Manager of entities

        public ProjectilesManager ProjectilesManager
        {
            get { return _projectilesManager; }
            set { _projectilesManager = value; }
        }
        private ProjectilesManager _projectilesManager = new ProjectilesManager();

        public WorldEntitiesManager WorldEntitiesManager
        {
            get { return _worldEntitiesManager; }
            set { _worldEntitiesManager = value; }
        }
        private WorldEntitiesManager _worldEntitiesManager = new WorldEntitiesManager();

        public TriggersManager TriggersManager
        {
            get { return _triggersManager; }
            set { _triggersManager = value; }
        }
        private TriggersManager _triggersManager = new TriggersManager();

        public MonstersMaker MonstersMaker
        {
            get { return monstersMaker; }
        }

        public GameMap GameMap
        {
            get { return _gameMap; }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public RTSEngineForm()
        {
            //Singleton creation
            Engine = this;

            this.Text = "RTSEngine";
        }

        /// <summary>
        /// Init the game
        /// </summary>
        protected override void GameInit()
        {

            // Must run before the spawn loop, which reads MonstersDefinition.
            monstersMaker.Initialize();
            _gameMap = new GameMap(new MapDocument(this).GetPhysicMap("Default"));
            ActiveCamera = new ZoomRTSCamera(initialCameraPos);
            new Sun();
            _guiManager.Initialize();

            // One monster of each definition walks from the first corner to the opposite one.
            foreach (string strName in monstersMaker.MonstersDefinition.Keys)
            {
                // Each monster is created at the origin.
                GenericMonster oMonster = monstersMaker.CreateMonster(strName, new BrumeVector(0, 0, 0), 1, 100);
                // The destination is the far corner, so a 64 by 64 map gives (63, 63).
                new WalkBehavior(oMonster).GoToPosition(_gameMap.PhysicMap.Width - 1, _gameMap.PhysicMap.Height - 1, _gameMap);
            }
        }

        /// <summary>
        /// Update all the entities
        /// </summary>
        /// <param name="fElapsedTime"></param>
        protected override void MoveScene(float fElapsedTime)
        {
            // Each manager applies its queued additions and removals at the end of its own Update.
            // Something queued during the world entity update is therefore live before the
            // projectiles run.
            _worldEntitiesManager.Update(_gameMap, fElapsedTime);
            _projectilesManager.Update(fElapsedTime, _gameMap);
            _triggersManager.Update(fElapsedTime, _gameMap);

            base.MoveScene(fElapsedTime);
        }

        /// <summary>
        /// Update the HUD once the frame is rendered
        /// </summary>
        protected override void AfterRendering()
        {
            // The GUI is updated after the frame has been drawn.
            _guiManager.Update(_gameMap);
            base.AfterRendering();
        }
    }
}
