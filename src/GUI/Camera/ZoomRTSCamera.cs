/*
 * Drives the game camera each frame from several inputs: the cursor near the window edges, a
 * middle-button drag measured from its start point, the mouse wheel and the arrow keys. Each
 * movement input maps to one of five CameraSpeed steps, which GetSpeed turns into a factor for the
 * base camera's move methods. Wheel zoom is animated over several frames: CheckZoom sets SpeedZoom
 * and a frame counter, and DecreaseSpeedMove moves along Dir and cuts the speed by 7% each frame.
 * DetectBorder pushes the camera back once when its height leaves the 9 to 20 band. Mouse input is
 * only read while the cursor is over the render area.
 */
using System;
using Brume;

namespace RTSEngine.GUI.Camera
{
    /// <summary>
    /// Camera RTS avancée
    /// </summary>
    public class ZoomRTSCamera : BrumeRTSCamera
    {
        /// <summary>
        /// Speed factors passed to the base move methods, from slowest to fastest. GetSpeed is the
        /// only place that maps a CameraSpeed to one of them.
        /// </summary>
        const float SlowestSpeed = 0.001f;
        const float SlowSpeed = 0.002f;
        const float MediumSpeed = 0.004f;
        const float QuickSpeed = 0.006f;
        const float HighSpeed = 0.009f;


        /// <summary>
        /// Distances in pixels from a window edge; the closer the cursor, the faster the scroll.
        /// For example, 18 pixels from the top is under QuickBorder (20) but not HighBorder (15),
        /// which gives QUICK.
        /// </summary>
        const int SlowestBorder = 60;
        const int SlowBorder = 45;
        const int MediumBorder = 25;
        const int QuickBorder = 20;
        const int HighBorder = 15;

        /// <summary>
        /// Offsets in pixels of the cursor from the middle-click anchor; a longer drag picks a
        /// faster step. For example, 40 pixels is over 30 but not 60, which gives MEDIUM.
        /// </summary>
        const int TrackBallSlowestBorder = 1;
        const int TrackBallSlowBorder = 15;
        const int TrackBallMediumBorder = 30;
        const int TrackBallQuickBorder = 60;
        const int TrackBallHighBorder = 90;

        /// <summary>
        /// Length in frames of a wheel zoom animation. DetectBorder uses a seventh of it, 10
        /// frames, for the push back.
        /// </summary>
        const int ZoomAnimLenght = 70;

        /// <summary>
        /// The allowed camera height band. Wheel input that would go further is refused, and
        /// DetectBorder pushes back when Pos.Y leaves the band.
        /// </summary>
        const float BorderToTop = 9f;
        const float BorderToBottom = 20f;
        const float AnimMinSpeed = 0.02f;

        /// <summary>
        /// True while the middle button is up, so that the first pressed frame records the drag
        /// anchor instead of moving.
        /// </summary>
        bool FirstClick = false;
        /// <summary>
        /// Zoom speed applied along Dir each frame; a negative value moves against Dir.
        /// </summary>
        float SpeedZoom = 0f;
        /// <summary>
        /// Frames left in the current zoom animation; the camera only moves while this is above 0.
        /// </summary>
        int Animtrame = 0;
        /// <summary>
        /// Set once the height has left the band, so the push back starts only once per exit.
        /// </summary>
        bool BorderDetected = false;

        /// <summary>
        /// The drag anchor in window pixels, set on the first pressed frame.
        /// </summary>
        int PosYAtClick = 0;
        int PosXAtClick = 0;

        #region constructeur

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="pPos">Position de la caméra</param>
        public ZoomRTSCamera(BrumeVector pPos)
            : base("gameCamera")
        {
            // The camera looks mostly along negative Y and a little toward positive Z. Up is the
            // cross product with the X axis, normalized.
            BrumeVector dir = new BrumeVector(0.004f, -0.8f, 0.4f);
            dir.Normalize();
            BrumeVector up = BrumeVector.Cross( dir, new BrumeVector(1, 0, 0) );
            up.Normalize();
            Pos = pPos;
            Orient(dir, up);
        }


        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="pPos">Position de la caméra</param>
        /// <param name="pDir">LookAt direction de la caméra</param>
        /// <param name="pUp">Up de la caméra</param>
        public ZoomRTSCamera(BrumeVector pPos, BrumeVector pDir, BrumeVector pUp)
            : base("gameCamera", pPos, pDir, pUp)
        {
        }

        #endregion

        #region déplacement

        /// <summary>
        /// Avancer
        /// </summary>
        /// <param name="pElapsedTime">Temps écoulé depuis la dernière frame (en seconde)</param>
        public void MoveUp(float pElapsedTime, CameraSpeed pSpeed)
        {
            base.MoveUp(pElapsedTime, GetSpeed(pSpeed));
        }

        /// <summary>
        /// Reculer
        /// </summary>
        /// <param name="pElapsedTime">Temps écoulé depuis la dernière frame (en seconde)</param>
        public void MoveDown(float pElapsedTime, CameraSpeed pSpeed)
        {
            base.MoveDown(pElapsedTime, GetSpeed(pSpeed));
        }

        /// <summary>
        /// Aller à droite
        /// </summary>
        /// <param name="pElapsedTime">Temps écoulé depuis la dernière frame (en seconde)</param>
        public void MoveRight(float pElapsedTime, CameraSpeed pSpeed)
        {
            base.MoveRight(pElapsedTime, GetSpeed(pSpeed));
        }

        /// <summary>
        /// Aller à gauche
        /// </summary>
        /// <param name="pElapsedTime">Temps écoulé depuis la dernière frame (en seconde)</param>
        /// <param name="pSpeed">Vitesse</param>
        public void MoveLeft(float pElapsedTime, CameraSpeed pSpeed)
        {
            base.MoveLeft(pElapsedTime, GetSpeed(pSpeed));
        }

        /// <summary>
        /// Maps a step to its speed factor, and returns 0 for any value outside the five named
        /// ones.
        /// </summary>
        private float GetSpeed(CameraSpeed pSpeed)
        {
            switch (pSpeed)
            {
                case CameraSpeed.SLOWEST:
                    return SlowestSpeed;

                case CameraSpeed.SLOW:
                    return SlowSpeed;

                case CameraSpeed.MEDIUM:
                    return MediumSpeed;

                case CameraSpeed.QUICK:
                    return QuickSpeed;

                case CameraSpeed.HIGH:
                    return HighSpeed;
            }
            return 0.0f;
        }

        public enum CameraSpeed
        {
            SLOWEST,
            SLOW,
            MEDIUM,
            QUICK,
            HIGH
        }

        /// <summary>
        /// Déplacement
        /// </summary>
        /// <param name="pElapsedTime">Temps écoulé depuis la dernière frame (en seconde)</param>
        public override void Move(float pElapsedTime)
        {
            // Edge scroll, middle drag and wheel only run while the cursor is over the render
            // area. The arrow keys always work and always move at QUICK. base.Move then applies
            // the frame.
            if (CheckMouseInBrume(pElapsedTime))
            {
                CheckMousePos(pElapsedTime);
                CheckCenteredButton(pElapsedTime);
                CheckZoom(pElapsedTime);
            }

            if (BrumeKeyboard.IsPressed(BrumeKey.Up))
                MoveUp(pElapsedTime, CameraSpeed.QUICK);
            
            if (BrumeKeyboard.IsPressed(BrumeKey.Down))
                MoveDown(pElapsedTime, CameraSpeed.QUICK);

            if (BrumeKeyboard.IsPressed(BrumeKey.Right))
                MoveRight(pElapsedTime, CameraSpeed.QUICK);

            if (BrumeKeyboard.IsPressed(BrumeKey.Left))
                MoveLeft(pElapsedTime, CameraSpeed.QUICK);

            base.Move(pElapsedTime);
        }

        private void CheckCenteredButton(float pElapsedTime)
        {
            // Any frame with the button up rearms FirstClick, so the next press sets a fresh
            // anchor.
            if (!BrumeMouse.IsCenterButtonPressed())
            {
                FirstClick = true;
            }
            if (BrumeMouse.IsCenterButtonPressed())
            {
                // Skipped on the first pressed frame, because FirstClick stays true until the
                // block below clears it.
                if (!FirstClick)
                {
                    CameraSpeed speed;
                    // A positive value of anchor Y minus cursor Y means the cursor is higher in
                    // the window. This matches CheckMousePos, where a small Y scrolls up.
                    if (PosYAtClick - brume.WindowMouseY > TrackBallSlowestBorder)
                    {
                        if (PosYAtClick - brume.WindowMouseY > TrackBallHighBorder)
                            speed = CameraSpeed.HIGH;

                        else if (PosYAtClick - brume.WindowMouseY > TrackBallQuickBorder)
                            speed = CameraSpeed.QUICK;

                        else if (PosYAtClick - brume.WindowMouseY > TrackBallMediumBorder)
                            speed = CameraSpeed.MEDIUM;

                        else if (PosYAtClick - brume.WindowMouseY > TrackBallSlowBorder)
                            speed = CameraSpeed.SLOW;

                        else if (PosYAtClick - brume.WindowMouseY > TrackBallSlowestBorder)
                            speed = CameraSpeed.SLOWEST;

                        else return;
                        MoveUp(pElapsedTime, speed);
                    }
                    // The mirror case. A cursor 20 pixels below the anchor gives -20, which is
                    // under -15 but not under -30, so the speed is SLOW.
                    if (PosYAtClick - brume.WindowMouseY < -TrackBallSlowestBorder)
                    {
                        if (PosYAtClick - brume.WindowMouseY < -TrackBallHighBorder)
                            speed = CameraSpeed.HIGH;

                        else if (PosYAtClick - brume.WindowMouseY < -TrackBallQuickBorder)
                            speed = CameraSpeed.QUICK;

                        else if (PosYAtClick - brume.WindowMouseY < -TrackBallMediumBorder)
                            speed = CameraSpeed.MEDIUM;

                        else if (PosYAtClick - brume.WindowMouseY < -TrackBallSlowBorder)
                            speed = CameraSpeed.SLOW;

                        else if (PosYAtClick - brume.WindowMouseY < -TrackBallSlowestBorder)
                            speed = CameraSpeed.SLOWEST;

                        else return;
                        MoveDown(pElapsedTime, speed);
                    }
                    // Horizontal drag uses the same thresholds. Because the anchor X is compared
                    // first, at most one of the right and left branches runs.
                    if (PosXAtClick < brume.WindowMouseX)
                    {
                        if (PosXAtClick - brume.WindowMouseX < -TrackBallHighBorder)
                            speed = CameraSpeed.HIGH;

                        else if (PosXAtClick - brume.WindowMouseX < -TrackBallQuickBorder)
                            speed = CameraSpeed.QUICK;

                        else if (PosXAtClick - brume.WindowMouseX < -TrackBallMediumBorder)
                            speed = CameraSpeed.MEDIUM;

                        else if (PosXAtClick - brume.WindowMouseX < -TrackBallSlowBorder)
                            speed = CameraSpeed.SLOW;

                        else if (PosXAtClick - brume.WindowMouseX < -TrackBallSlowestBorder)
                            speed = CameraSpeed.SLOWEST;

                        else
                            return;
                        MoveRight(pElapsedTime, speed);
                    }
                    if (PosXAtClick > brume.WindowMouseX)
                    {
                        if (PosXAtClick - brume.WindowMouseX > TrackBallHighBorder)
                            speed = CameraSpeed.HIGH;

                        else if (PosXAtClick - brume.WindowMouseX > TrackBallQuickBorder)
                            speed = CameraSpeed.QUICK;

                        else if (PosXAtClick - brume.WindowMouseX > TrackBallMediumBorder)
                            speed = CameraSpeed.MEDIUM;

                        else if (PosXAtClick - brume.WindowMouseX > TrackBallSlowBorder)
                            speed = CameraSpeed.SLOW;

                        else if (PosXAtClick - brume.WindowMouseX > TrackBallSlowestBorder)
                            speed = CameraSpeed.SLOWEST;

                        else
                            return;
                        MoveLeft(pElapsedTime, speed);
                    }
                }
                // Records the anchor and draws an "O" marker there, after clearing the font's
                // messages. Window pixels are converted with HUDX and HUDY.
                if (FirstClick)
                {
                    PosXAtClick = brume.WindowMouseX;
                    PosYAtClick = brume.WindowMouseY;
                    FirstClick = false;

                    brume.ArialFont.Reset();
                    brume.ArialFont.AddMsg(brume.HUDX(PosXAtClick), brume.HUDY(PosYAtClick), "O");
                }
            }
        }

        private void CheckMousePos(float pElapsedTime)
        {
            CameraSpeed speed;
            // Each edge is tested on its own, so a cursor in a corner scrolls on two axes in the
            // same frame.
            if (brume.WindowMouseY < SlowestBorder)
            {
                if (brume.WindowMouseY < HighBorder)
                    speed = CameraSpeed.HIGH;

                else if (brume.WindowMouseY < QuickBorder)
                    speed = CameraSpeed.QUICK;

                else if (brume.WindowMouseY < MediumBorder)
                    speed = CameraSpeed.MEDIUM;

                else if (brume.WindowMouseY < SlowBorder)
                    speed = CameraSpeed.SLOW;

                else if (brume.WindowMouseY < SlowestBorder)
                    speed = CameraSpeed.SLOWEST;

                else return;
                MoveUp(pElapsedTime, speed);
            }
            // Distance from the bottom edge. For example, a height of 600 and a cursor Y of 590
            // leave 10, which is under HighBorder, so the speed is HIGH.
            if (brume.BrumeHeight - brume.WindowMouseY < SlowestBorder)
            {
                if (brume.BrumeHeight - brume.WindowMouseY < HighBorder)
                    speed = CameraSpeed.HIGH;

                else if (brume.BrumeHeight - brume.WindowMouseY < QuickBorder)
                    speed = CameraSpeed.QUICK;

                else if (brume.BrumeHeight - brume.WindowMouseY < MediumBorder)
                    speed = CameraSpeed.MEDIUM;

                else if (brume.BrumeHeight - brume.WindowMouseY < SlowBorder)
                    speed = CameraSpeed.SLOW;

                else if (brume.BrumeHeight - brume.WindowMouseY < SlowestBorder)
                    speed = CameraSpeed.SLOWEST;

                else return;
                MoveDown(pElapsedTime, speed);
            }
            // Distance from the right edge, using the same thresholds as the other edges.
            if (brume.BrumeWidth - brume.WindowMouseX < SlowestBorder)
            {
                if (brume.BrumeWidth - brume.WindowMouseX < HighBorder)
                    speed = CameraSpeed.HIGH;

                else if (brume.BrumeWidth - brume.WindowMouseX < QuickBorder)
                    speed = CameraSpeed.QUICK;

                else if (brume.BrumeWidth - brume.WindowMouseX < MediumBorder)
                    speed = CameraSpeed.MEDIUM;

                else if (brume.BrumeWidth - brume.WindowMouseX < SlowBorder)
                    speed = CameraSpeed.SLOW;

                else if (brume.BrumeWidth - brume.WindowMouseX < SlowestBorder)
                    speed = CameraSpeed.SLOWEST;

                else return;
                MoveRight(pElapsedTime, speed);
            }
            if (brume.WindowMouseX < SlowestBorder)
            {
                if (brume.WindowMouseX < HighBorder)
                    speed = CameraSpeed.HIGH;

                else if (brume.WindowMouseX < QuickBorder)
                    speed = CameraSpeed.QUICK;

                else if (brume.WindowMouseX < MediumBorder)
                    speed = CameraSpeed.MEDIUM;

                else if (brume.WindowMouseX < SlowBorder)
                    speed = CameraSpeed.SLOW;

                else if (brume.WindowMouseX < SlowestBorder)
                    speed = CameraSpeed.SLOWEST;

                else return;
                MoveLeft(pElapsedTime, speed);
            }
        }

        private bool CheckMouseInBrume(float pElapsedTime)
        {
            // In full-screen mode the cursor is always treated as inside.
            if (brume.InitStates.Mode == BrumeInitParams.FullScreenMode)
            {
                return true;
            }
            // In windowed mode, the screen cursor must lie between the form's X plus 5 and X plus
            // width plus 10. Vertically it must lie between the form's Y plus 27 and Y plus height
            // plus 30.
            if ((brume.ScreenMouseX >= brume.Location.X + 5 && brume.ScreenMouseX < brume.Location.X + brume.BrumeWidth + 10) &&
                (brume.ScreenMouseY >= brume.Location.Y + 27 && brume.ScreenMouseY < brume.Location.Y + brume.BrumeHeight + 30))
                return true;
            return false;
        }

        private void DecreaseSpeedMove(float pElapsedTime)
        {
            // Moves along Dir, scaled by elapsed time and SpeedZoom. The speed is then cut by 7%,
            // so -0.04 becomes -0.0372, and one frame of the animation is used up.
            Pos = Pos + pElapsedTime * Dir * SpeedZoom;
            SpeedZoom -= (((SpeedZoom * 7) / 100));
            Animtrame--;
        }

        private void DetectBorder(float pElapsedTime)
        {
            // The comparisons are strict, so a height of exactly 9 or 20 changes nothing.
            if (Pos.Y > BorderToTop && Pos.Y < BorderToBottom)
                BorderDetected = false;
            else if ((Pos.Y < BorderToTop || Pos.Y > BorderToBottom) && !BorderDetected)
            {
                BorderDetected = true;
                // Starts a new 10-frame animation at the minimum speed: 0.02 moves along Dir and
                // -0.02 against it. With the default constructor's direction, whose Y is negative,
                // these lower and raise the camera.
                Animtrame = ( ZoomAnimLenght / 7 );
                if (Pos.Y > BorderToBottom)
                    SpeedZoom = AnimMinSpeed;
                else if (Pos.Y < BorderToTop)
                    SpeedZoom = -AnimMinSpeed;
            }
        }

        private void CheckZoom(float pElapsedTime)
        {
            // The wheel delta must pass 50 either way. A negative delta is only accepted below
            // height 20 and gives a negative speed; a positive delta is only accepted above 9.
            // Speed grows with height: Pos.Y 10 gives -0.05 × 80 / 100 = -0.04, over 70 frames.
            if (brume.MouseDeltaZ < -50 && Pos.Y < BorderToBottom)
            {
                SpeedZoom = (-0.05f * (Pos.Y + 70) / 100);
                Animtrame = ZoomAnimLenght;
            }
            else if (brume.MouseDeltaZ > 50 && Pos.Y > BorderToTop)
            {
                SpeedZoom = (0.05f * (Pos.Y + 70) / 100);
                Animtrame = ZoomAnimLenght;
            }
            // Runs every frame until Animtrame reaches 0, so a zoom keeps going after the wheel
            // stops. DetectBorder runs first, so a push back can replace the speed before the move
            // is applied.
            if (Animtrame > 0)
            {
                DetectBorder(pElapsedTime);
                DecreaseSpeedMove(pElapsedTime);
            }
        }

        #endregion
    }
}
