/*
 * Free-flying camera for debugging. Each Move turns the view by half the mouse delta and steps
 * with W, S, A and D along the view and right vectors. It then prints the Dir and Up vectors on
 * screen before running the base camera update.
 */
using Brume;

namespace RTSEngine.GUI.Camera
{
    public class DebugCamera : BrumeFPSCamera
    {
        private float MOVESPEED = 100f;

        public DebugCamera(Brume.Brume pBrume, BrumeVector pPos, BrumeVector pDir, BrumeVector pUp)
            : base(pBrume, "debugCamera", pPos, pDir, pUp)
        {

        }
        public override void Move(float fElapsedTime)
        {

            base.FPSOrient(brume.MouseDeltaX / 2, brume.MouseDeltaY / 2);
            if (BrumeKeyboard.IsPressed(BrumeKey.W))
                base.FPSMove(Dir * (fElapsedTime / MOVESPEED));
            if (BrumeKeyboard.IsPressed(BrumeKey.S))
                base.FPSMove(-Dir * (fElapsedTime / MOVESPEED));
            if (BrumeKeyboard.IsPressed(BrumeKey.D))
                base.FPSMove(Right * (fElapsedTime / MOVESPEED));
            if (BrumeKeyboard.IsPressed(BrumeKey.A))
                base.FPSMove(-Right * (fElapsedTime / MOVESPEED));

            brume.ArialFont.Reset();
            brume.ArialFont.AddMsg(10, 10, "x=" + Dir.X + "y=" + Dir.Y + "z=" + Dir.Z);
            brume.ArialFont.AddMsg(10, 20, "x=" + Up.X + "y=" + Up.Y + "z=" + Up.Z);

            base.Move(fElapsedTime);
        }
    }
}
