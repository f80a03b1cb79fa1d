/*
 * Drives the build HUD and one GUI button through simulated mouse state. Each test sets the form's
 * window mouse coordinates and the shared BrumeMouse.Buttons, then calls Update so the GUI reads
 * them as it would during a frame. The Click helper pairs a pressed update with a released one, so
 * every click is a full press and release and the next click starts with no button down. The
 * building tests point a top-down camera at a tile centre and expect pixel (400, 300) to pick the
 * tile under it.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brume;
using RTSEngine.Entities.Static.Buildings.Towers;
using RTSEngine.GameLogic;
using RTSEngine.GUI;
using Xunit;

namespace RTSEngine.Tests
{
    public class HudTests
    {
        /// <summary>
        /// Presses a button at a client pixel for one frame of the HUD, then releases it.
        /// </summary>
        static void Click(RTSEngineForm pForm, GuiManager pGui, GameMap pMap, int x, int y, MouseButtons pButton)
        {
            pForm.WindowMouseX = x;
            pForm.WindowMouseY = y;
            // BrumeMouse.Buttons is static and read by every form, so it is set back to None after
            // the pressed update; otherwise the next Update would still see the button held and no
            // new press would start.
            BrumeMouse.Buttons = pButton;
            pGui.Update(pMap);
            BrumeMouse.Buttons = MouseButtons.None;
            pGui.Update(pMap);
        }

        static BrumeCamera LookDownAt(RTSEngineForm pForm, float x, float z)
        {
            // Ten units above (x, z), looking straight down with +Z as the camera's up, so the
            // test expects the picked tile to be (floor x, floor z): 5.5 gives tile 5.
            return new BrumeCamera(pForm, "top", new BrumeVector(x, 10, z), new BrumeVector(0, -1, 0), new BrumeVector(0, 0, 1));
        }

        [Fact]
        public void CanonButtonThenAFreeTileBuildsACanonTowerThere()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            form.ActiveCamera = LookDownAt(form, 5.5f, 5.5f);
            GuiManager gui = new GuiManager();
            gui.Initialize();

            // The pixel 60 from the left and 50 above the bottom edge is where the test expects
            // the canon-tower button; clicking it arms BuildManager with a CanonTower preview.
            Click(form, gui, map, 60, form.BrumeHeight - 50, MouseButtons.Left);
            Assert.IsType<CanonTower>(gui.BuildManager.CurrentBuilding);
            Click(form, gui, map, 400, 300, MouseButtons.Left);
            Assert.IsType<CanonTower>(GameMap.GetBuildingAtLocation(5, 5));
            Assert.False(map.Walkable[5, 5]);

            // Tile (3, 8) cannot be built on, so the same click with the same armed tower places
            // nothing there.
            form.ActiveCamera = LookDownAt(form, 3.5f, 8.5f);
            Click(form, gui, map, 400, 300, MouseButtons.Left);
            Assert.Null(GameMap.GetBuildingAtLocation(3, 8));

            // A right click cancels the armed building and leaves CurrentBuilding null.
            Click(form, gui, map, 400, 300, MouseButtons.Right);
            Assert.Null(gui.BuildManager.CurrentBuilding);
        }

        [Fact]
        public void LeftClickWithTheMouseOffTheMapBuildsNothing()
        {
            RTSEngineForm form = Game.NewForm();
            GameMap map = Game.LoadMap(form);
            // With the camera far outside the 16 by 16 map, the picked point is off the map, so
            // the left click must place nothing; tile (0, 0) is checked to stay free and walkable.
            form.ActiveCamera = LookDownAt(form, -20, -20);
            GuiManager gui = new GuiManager();
            gui.BuildManager.CurrentBuilding = new CanonTower(new BrumeVector(), 0);

            Click(form, gui, map, 400, 300, MouseButtons.Left);

            Assert.Null(GameMap.GetBuildingAtLocation(0, 0));
            Assert.True(map.Walkable[0, 0]);
        }

        [Fact]
        public void ButtonShowsItsHoverTextureAndClicksOncePerPress()
        {
            RTSEngineForm form = Game.NewForm();
            GuiButton button = new GuiButton("play", new Rectangle(100, 100, 50, 50));
            // The button's shape is expected to be the last object added to the form, so it is
            // read right after the button is built.
            BrumeObject shape = form.Objects.Last();
            int clicks = 0;
            button.Click += (sender, e) => clicks++;

            form.WindowMouseX = 300;
            form.WindowMouseY = 300;
            button.Update();
            Assert.Equal("playN.png", shape.RenderStates.Texture[0].Name);

            form.WindowMouseX = 110;
            form.WindowMouseY = 90;
            BrumeMouse.Buttons = MouseButtons.Left;
            // Two updates with the left button held raise Click only once: a button that stays
            // down is not a new press.
            button.Update();
            button.Update();
            Assert.Equal("playH.png", shape.RenderStates.Texture[0].Name);
            Assert.Equal(1, clicks);

            // Releasing and then pressing again counts as a new press, so the count reaches 2.
            BrumeMouse.Buttons = MouseButtons.None;
            button.Update();
            BrumeMouse.Buttons = MouseButtons.Left;
            button.Update();
            BrumeMouse.Buttons = MouseButtons.None;
            Assert.Equal(2, clicks);
        }
    }
}
