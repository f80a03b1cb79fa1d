/*
 * A camera tied to the engine held in RTSEngineForm.Engine, with protected helpers that slide its
 * position along world Z and X by elapsed time times speed.
 */
using Brume;

namespace Brume
{
    public class BrumeRTSCamera : BrumeCamera
    {
        public BrumeRTSCamera(string pName)
            : base(RTSEngine.RTSEngineForm.Engine, pName)
        {
        }
        public BrumeRTSCamera(string pName, BrumeVector pPos,BrumeVector pDir, BrumeVector pUp)
            : base(RTSEngine.RTSEngineForm.Engine, pName,pPos,pDir,pUp)
        {
        }

        #region Self movements
        /// <summary>
        /// Deplace en z positif=vers le haut, etc...
        /// </summary>
        protected void MoveUp(float pElapsedTime, float speed)
        {
            // The step is elapsed time times speed: with an elapsed time of 16 and a speed of 0.01
            // the camera moves 0.16.
            Pos.Z += pElapsedTime * speed;
            
        }
        protected void MoveDown(float pElapsedTime, float speed)
        {
            Pos.Z -= pElapsedTime * speed;
            
        }
        protected void MoveRight(float pElapsedTime, float speed)
        {
            Pos.X += pElapsedTime * speed;
           
        }
        protected void MoveLeft(float pElapsedTime, float speed)
        {
            Pos.X -= pElapsedTime * speed;
           
        }
       #endregion

    }
}
