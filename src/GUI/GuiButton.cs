using System;
using Brume;
using System.Drawing;

namespace RTSEngine.GUI
{
    /// <summary>
    /// Gui button used by HUD
    /// </summary>
    public class GuiButton
    {
        #region Events
        /// <summary>
        /// Raised once each time the left button goes down over the button, not on release.
        /// </summary>
        public event EventHandler Click;
        #endregion

        #region Enums
        /// <summary>
        /// The Clicked state has no texture. GetStateTexture would look up the bare prefix for it.
        /// </summary>
        public enum ButtonState
        {
            Default = 0,
            Hover = 1,
            Clicked = 2
        }
        #endregion

        private string _strTextureName;
        private BrumeSquareTextured _objButton;
        private bool _bIsPressed = false;

        #region Constructor
        /// <summary>
        /// Gui button constructor
        /// </summary>
        /// <param name="pTexture">Name of the button texture, will be complete by N.png for normal, H.png for hover</param>
        /// <param name="pLocation">Rectangle that contains the x,y position and the width and heigth size</param>
        public GuiButton(string pTexture, Rectangle pLocation)
        {
            _strTextureName = pTexture;
            _objButton = new BrumeSquareTextured(RTSEngineForm.Engine, "button");
            //Init texture
            _objButton.RenderStates.Texture[0] = GetStateTexture(ButtonState.Default);
            // Ortho placement makes Pos and Size screen HUD units, converted from pixels through
            // HUDX and HUDY.
            _objButton.RenderStates.Perspective = BrumeRenderParams.Ortho;
            _objButton.RenderStates.AlphaBlending = BrumeRenderParams.StandardAlpha;
            _objButton.RenderStates.Lighted = false;

            // Lets the width and height scale independently instead of using one uniform size.
            _objButton.HasGlobalSize = false;

            //Update the width and height
            _objButton.XSize = RTSEngineForm.Engine.HUDX(pLocation.Width) - RTSEngineForm.Engine.HUDX(0);
            _objButton.YSize = RTSEngineForm.Engine.HUDY(0) - RTSEngineForm.Engine.HUDY(pLocation.Height);
            _objButton.Pos.X = RTSEngineForm.Engine.HUDX(pLocation.X);
            _objButton.Pos.Y = RTSEngineForm.Engine.HUDY(pLocation.Y);
        }

        #endregion

        #region Logic

        /// <summary>
        /// Must be called every frame. Pos is the centre, so the hit box spans half the size on
        /// each side.
        /// </summary>
        public void Update()
        {
            //cheking if the user mouse is over the button
            if(RTSEngineForm.Engine.HUDX(RTSEngineForm.Engine.WindowMouseX) < _objButton.Pos.X + _objButton.XSize / 2 &&
                RTSEngineForm.Engine.HUDX(RTSEngineForm.Engine.WindowMouseX) > _objButton.Pos.X - _objButton.XSize / 2  &&
                RTSEngineForm.Engine.HUDY(RTSEngineForm.Engine.WindowMouseY) < _objButton.Pos.Y + _objButton.YSize / 2 &&
                RTSEngineForm.Engine.HUDY(RTSEngineForm.Engine.WindowMouseY) > _objButton.Pos.Y - _objButton.YSize / 2)
            {
                MouseOnButton();
            }
            else
            {
                SetTexture(false);
                // A press that starts off the button is not a click once it gets there.
                _bIsPressed = BrumeMouse.IsLeftButtonPressed();
            }
        }

        /// <summary>
        /// Called when the user mous is on the button
        /// </summary>
        private void MouseOnButton()
        {
            SetTexture(true);
            // The flag turns a held button into a single click, so holding it down does not repeat
            // the event.
            if(BrumeMouse.IsLeftButtonPressed() && !_bIsPressed)
            {
                _bIsPressed = true;
                if(Click != null)
                {
                    Click(this, EventArgs.Empty);
                }
            }
            // The flag clears once the button is released.
            if(!BrumeMouse.IsLeftButtonPressed()) _bIsPressed = false;

        }

        /// <summary>
        /// Set the texture of the button
        /// </summary>
        /// <param name="pHover">Tell if the user mouse is on the button</param>
        private void SetTexture(bool pHover)
        {
            if (pHover)
                _objButton.RenderStates.Texture[0] = GetStateTexture(ButtonState.Hover);
            else
                _objButton.RenderStates.Texture[0] = GetStateTexture(ButtonState.Default);

        }

        /// <summary>
        /// Get a texture for a specific state for the button
        /// </summary>
        /// <param name="pState">the specific state</param>
        /// <returns>the texture to print</returns>
        private BrumeTexture GetStateTexture(ButtonState pState)
        {
            string textureName = _strTextureName;
            // Texture names are the prefix with N.png for normal or H.png for hover, for example
            // "play" becomes "playN.png".
            if (pState == ButtonState.Default) textureName += "N.png";
            else if (pState == ButtonState.Hover) textureName += "H.png";

            return RTSEngineForm.Engine.GetTexture(textureName);
        }
        
        #endregion

    }
}
