/*
 * Shows a flat, light-blue textured square at a given location and grows it on every move tick
 * until its size passes 4. At that point the square is removed from the engine. The constructor
 * sets up the square and registers the handler that drives the growth, so the effect needs no
 * outside updates once it has been created.
 */
using Brume;

namespace RTSEngine.Entities.Explosions
{
    /// <summary>
    /// Fade explosion used for magical projectile
    /// </summary>
    public class MagicalExplosion : Explosion
    {
        BrumeSquareTextured _model;

        public MagicalExplosion(BrumeVector pLocation)
        {
            // The square is built on the shared engine instance, so RTSEngineForm.Engine must
            // already be set before any explosion is created.
            _model = new BrumeSquareTextured(RTSEngineForm.Engine, "d");
            _model.Mesh.Init();
            _model.Orient(new BrumeVector(0, -1, 0), new BrumeVector(0, 0, 1));
            _model.RenderStates.Texture[0] = RTSEngineForm.Engine.GetTexture("range.jpg");
            _model.RenderStates.AlphaBlending = BrumeRenderParams.Normal;
            _model.RenderStates.UseOwnAmbientLight = true;
            _model.RenderStates.AmbientLight = System.Drawing.Color.LightBlue; 
            _model.Pos = pLocation;
            // Raised 0.1 on Y above the given location.
            _model.Pos.Y += 0.1f;
            _model.Size = 0.1f;
            // With depth testing off, the square draws over whatever is behind it.
            _model.RenderStates.ZBuffered = false;
            _model.MoveEvent +=new BrumeObjectMoveDelegate(_model_MoveEvent);
        }

        void _model_MoveEvent(BrumeObject obj, float fElapsedTime)
        {
            // Growth is linear in elapsed time. Starting from 0.1, the size passes 4.0 once the
            // elapsed times add up to more than (4.0 - 0.1) / 0.02 = 195.
            _model.Size += fElapsedTime * 0.02f;
            if(_model.Size > 4.0f)
            {
                // The object is taken out of the engine first, and its size is then set back to 0.
                RTSEngineForm.Engine.RemoveObject(_model);
                _model.Size = 0.0f;
            }


        }


    }
}
