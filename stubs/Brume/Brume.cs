// Stand-in for the Brume 3D engine, which cannot be had. It is a plain Windows Forms window that
// runs the game's frames, keeps the scene and reads the keyboard and mouse; it draws each object
// as a flat shape, with no meshes, textures or lighting.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Brume
{
    /// <summary>
    /// Game window: calls GameInit when loaded, then runs a frame about every 16 ms.
    /// </summary>
    public class Brume : Form
    {
        #region Constants
        /// <summary>
        /// Name of the texture used where an object needs no image.
        /// </summary>
        public const string NO_IMAGE = "NO_IMAGE";
        #endregion

        #region Attributes
        private List<BrumeObject> _lstObjects = new List<BrumeObject>();
        private Dictionary<string, BrumeTexture> _lstTextures = new Dictionary<string, BrumeTexture>();
        private Timer _timer = new Timer();
        private Stopwatch _watch = new Stopwatch();
        #endregion

        #region Properties
        public BrumeCamera ActiveCamera { get; set; }
        public BrumeInitStates InitStates { get; private set; }
        public BrumeFont ArialFont { get; private set; }
        public BrumeGraphicApi GraphicApi { get; private set; }

        /// <summary>
        /// Mouse position in client pixels.
        /// </summary>
        public int WindowMouseX { get; set; }
        public int WindowMouseY { get; set; }

        /// <summary>
        /// Mouse moves and wheel turns since the last frame.
        /// </summary>
        public int MouseDeltaX { get; set; }
        public int MouseDeltaY { get; set; }
        public int MouseDeltaZ { get; set; }

        /// <summary>
        /// Mouse position on the screen: the window's place, its frame, then the client pixel.
        /// </summary>
        public int ScreenMouseX
        {
            get { return Location.X + (Width - ClientSize.Width) / 2 + WindowMouseX; }
        }
        public int ScreenMouseY
        {
            get { return Location.Y + Height - ClientSize.Height - (Width - ClientSize.Width) / 2 + WindowMouseY; }
        }

        public int BrumeWidth
        {
            get { return ClientSize.Width; }
        }
        public int BrumeHeight
        {
            get { return ClientSize.Height; }
        }

        /// <summary>
        /// Objects of the scene, in the order they were built.
        /// </summary>
        public IList<BrumeObject> Objects
        {
            get { return _lstObjects.AsReadOnly(); }
        }
        #endregion

        public Brume()
        {
            InitStates = new BrumeInitStates();
            ArialFont = new BrumeFont();
            GraphicApi = new BrumeGraphicApi();
            ClientSize = new Size(800, 600);
            DoubleBuffered = true;
            _timer.Interval = 16;
            _timer.Tick += new EventHandler(_timer_Tick);
        }

        #region Frames
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            GameInit();
            _watch.Start();
            _timer.Start();
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            float fElapsedTime = (float)_watch.Elapsed.TotalMilliseconds;
            _watch.Restart();
            RenderFrame(fElapsedTime);
        }

        /// <summary>
        /// Runs one frame: moves the scene, repaints the window, then calls AfterRendering.
        /// </summary>
        /// <param name="fElapsedTime">Milliseconds since the last frame</param>
        public void RenderFrame(float fElapsedTime)
        {
            MoveScene(fElapsedTime);
            Invalidate();
            AfterRendering();
            MouseDeltaX = 0;
            MouseDeltaY = 0;
            MouseDeltaZ = 0;
        }

        protected virtual void GameInit()
        {
        }

        /// <summary>
        /// Raises the move event of every object, then moves the active camera.
        /// </summary>
        protected virtual void MoveScene(float fElapsedTime)
        {
            foreach (BrumeObject obj in _lstObjects.ToArray())
                obj.RaiseMove(fElapsedTime);
            if (ActiveCamera != null)
                ActiveCamera.Move(fElapsedTime);
        }

        protected virtual void AfterRendering()
        {
        }
        #endregion

        #region Scene
        internal void AddObject(BrumeObject pObject)
        {
            _lstObjects.Add(pObject);
        }

        /// <summary>
        /// Takes an object and its children out of the scene.
        /// </summary>
        public void RemoveObject(BrumeObject pObject)
        {
            if (pObject == null)
                return;
            _lstObjects.Remove(pObject);
            foreach (BrumeObject child in pObject.Children)
                RemoveObject(child);
        }

        /// <summary>
        /// Returns the texture of that name; no file is read.
        /// </summary>
        public BrumeTexture GetTexture(string pName)
        {
            if (!_lstTextures.ContainsKey(pName))
                _lstTextures.Add(pName, new BrumeTexture(pName));
            return _lstTextures[pName];
        }

        /// <summary>
        /// HUD units are pixels from the centre of the window, Y up.
        /// </summary>
        public int HUDX(int pX)
        {
            return pX - BrumeWidth / 2;
        }
        public int HUDY(int pY)
        {
            return BrumeHeight / 2 - pY;
        }
        #endregion

        #region Input
        protected override void OnMouseMove(MouseEventArgs e)
        {
            MouseDeltaX += e.X - WindowMouseX;
            MouseDeltaY += e.Y - WindowMouseY;
            WindowMouseX = e.X;
            WindowMouseY = e.Y;
            base.OnMouseMove(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            BrumeMouse.Buttons |= e.Button;
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            BrumeMouse.Buttons &= ~e.Button;
            base.OnMouseUp(e);
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            MouseDeltaZ += e.Delta;
            base.OnMouseWheel(e);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            BrumeKeyboard.SetPressed((BrumeKey)e.KeyCode, true);
            base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            BrumeKeyboard.SetPressed((BrumeKey)e.KeyCode, false);
            base.OnKeyUp(e);
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Objects without their own ambient light (ground, shadows) are drawn first, then the
        /// others, then the HUD text.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(Color.Black);
            foreach (BrumeObject obj in _lstObjects.OrderBy(o => o.RenderStates.UseOwnAmbientLight))
                obj.Draw(e.Graphics);
            ArialFont.Draw(e.Graphics, this);
        }
        #endregion
    }

    /// <summary>
    /// Pressed mouse buttons, kept from the window's mouse events.
    /// </summary>
    public static class BrumeMouse
    {
        public static MouseButtons Buttons { get; set; }

        public static bool IsLeftButtonPressed()
        {
            return (Buttons & MouseButtons.Left) != 0;
        }
        public static bool IsRightButtonPressed()
        {
            return (Buttons & MouseButtons.Right) != 0;
        }
        public static bool IsCenterButtonPressed()
        {
            return (Buttons & MouseButtons.Middle) != 0;
        }
    }

    public enum BrumeKey
    {
        W = Keys.W,
        A = Keys.A,
        S = Keys.S,
        D = Keys.D,
        Up = Keys.Up,
        Down = Keys.Down,
        Left = Keys.Left,
        Right = Keys.Right
    }

    /// <summary>
    /// Keys held down, kept from the window's key events.
    /// </summary>
    public static class BrumeKeyboard
    {
        private static HashSet<BrumeKey> _lstPressed = new HashSet<BrumeKey>();

        public static void SetPressed(BrumeKey pKey, bool pPressed)
        {
            if (pPressed)
                _lstPressed.Add(pKey);
            else
                _lstPressed.Remove(pKey);
        }

        public static bool IsPressed(BrumeKey pKey)
        {
            return _lstPressed.Contains(pKey);
        }
    }

    public enum BrumeInitParams
    {
        WindowedMode,
        FullScreenMode
    }

    public class BrumeInitStates
    {
        public BrumeInitParams Mode = BrumeInitParams.WindowedMode;
    }

    public static class BrumeLog
    {
        public static void log(string pText)
        {
            Console.WriteLine(pText);
        }
    }

    /// <summary>
    /// Text drawn over the scene at HUD places, kept until Reset.
    /// </summary>
    public class BrumeFont
    {
        private List<KeyValuePair<Point, string>> _lstMessages = new List<KeyValuePair<Point, string>>();

        public IEnumerable<string> Messages
        {
            get { return _lstMessages.Select(m => m.Value); }
        }

        public void Reset()
        {
            _lstMessages.Clear();
        }

        public void AddMsg(int pX, int pY, string pText)
        {
            _lstMessages.Add(new KeyValuePair<Point, string>(new Point(pX, pY), pText));
        }

        internal void Draw(Graphics pGraphics, Brume pBrume)
        {
            foreach (KeyValuePair<Point, string> message in _lstMessages)
                pGraphics.DrawString(message.Value, SystemFonts.DefaultFont, Brushes.White,
                    pBrume.BrumeWidth / 2 + message.Key.X, pBrume.BrumeHeight / 2 - message.Key.Y);
        }
    }

    /// <summary>
    /// The plain view draws no meshes, so it has no use for a world matrix.
    /// </summary>
    public class BrumeGraphicApi
    {
        public void SetWorld(BrumeMatrix pWorld)
        {
        }
    }
}
