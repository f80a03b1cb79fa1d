/*
 * Each test drives a camera through the form's RenderFrame, which moves the active camera and then
 * zeroes the mouse deltas, so keys and deltas are set just before the frame meant to use them.
 * BrumeKeyboard is static, so each held key is released in a finally to keep it from leaking into
 * other tests.
 */
using Brume;
using RTSEngine.GUI.Camera;
using Xunit;

namespace RTSEngine.Tests
{
    public class CameraTests
    {
        [Fact]
        public void ZoomCameraScrollsWithTheArrowsZoomsAlongItsDirectionAndReboundsIntoItsHeightBand()
        {
            RTSEngineForm form = Game.NewForm();
            ZoomRTSCamera camera = new ZoomRTSCamera(new BrumeVector(2, 14, -1.5f));
            form.ActiveCamera = camera;
            form.WindowMouseX = 400;
            form.WindowMouseY = 300;

            BrumeKeyboard.SetPressed(BrumeKey.Right, true);
            try { form.RenderFrame(100); }
            finally { BrumeKeyboard.SetPressed(BrumeKey.Right, false); }
            // 100 ms with Right held is expected to shift X by 0.6 and leave Y and Z unchanged.
            Assert.Equal(2.6, camera.Pos.X, 3);
            Assert.Equal(14, camera.Pos.Y, 3);
            Assert.Equal(-1.5, camera.Pos.Z, 3);

            BrumeVector before = camera.Pos;
            // 120 is one wheel notch. RenderFrame clears it after this frame, so only one frame
            // zooms.
            form.MouseDeltaZ = 120;
            form.RenderFrame(16);
            BrumeVector moved = camera.Pos - before;
            Assert.True(moved.Y < 0);
            // Normalizing the displacement lets it be compared with the unit view direction.
            moved.Normalize();
            Assert.Equal(camera.Dir.X, moved.X, 3);
            Assert.Equal(camera.Dir.Y, moved.Y, 3);
            Assert.Equal(camera.Dir.Z, moved.Z, 3);

            // The zoom carries the camera below its height band; the rebound brings it back.
            for (int i = 0; i < 80; i++)
                form.RenderFrame(16);
            Assert.InRange(camera.Pos.Y, 9f, 20f);
        }

        [Fact]
        public void DebugCameraMovesWithWTurnsWithTheMouseAndWritesItsReadout()
        {
            RTSEngineForm form = Game.NewForm();
            DebugCamera camera = new DebugCamera(form, new BrumeVector(0, 5, 0), new BrumeVector(0, 0, 1), new BrumeVector(0, 1, 0));
            form.ActiveCamera = camera;

            BrumeKeyboard.SetPressed(BrumeKey.W, true);
            try { form.RenderFrame(100); }
            finally { BrumeKeyboard.SetPressed(BrumeKey.W, false); }
            Assert.Equal(1, camera.Pos.Z, 3);

            // Cleared after this frame, so the turn happens once and the position stays put.
            form.MouseDeltaX = 100;
            form.RenderFrame(16);
            Assert.True(camera.Dir.X > 0.2);
            Assert.Equal(1, camera.Pos.Z, 3);
            Assert.Contains("x=" + camera.Dir.X + "y=" + camera.Dir.Y + "z=" + camera.Dir.Z, form.ArialFont.Messages);
        }
    }
}
