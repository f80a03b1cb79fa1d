using Brume;
using RTSEngine.GameLogic;
using System.Drawing;
using System;

namespace RTSEngine.Environments
{
    /// <summary>
    /// Fixed directional light pointing from Pos toward the origin. Update does nothing.
    /// </summary>
    public class Sun 
    {
        private BrumeDirectionalLight light;

        // sun position
        private BrumeVector Pos = new BrumeVector(-0.4f, 0, 0);

        public Sun()
        {
            BrumeVector lightDir = -Pos;
            lightDir.Normalize();
            // find perpendicular vector for light - sun side axis
            BrumeVector lightSide = BrumeVector.Cross(lightDir, new BrumeVector(0.0f, 1.0f, 0.0f));
            lightSide.Normalize();

            // create a directional light to appear to come from the "sun"
            light = new BrumeDirectionalLight(RTSEngineForm.Engine, "SomeLight", lightDir, lightSide, Color.LightSteelBlue);
            light.Enabled = true;
            light.Update();
        }

        public void Update(float pElapsedTime)
        {
        }
        


    }
}
