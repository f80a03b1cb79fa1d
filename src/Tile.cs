/*
 * Represents one grid cell: its coordinates, height, texture and model indexes, and a lit,
 * textured square model. The constructor resolves the texture and mesh from the indexes through
 * MapTexturesAndModelsManager. Initialize places the model at its cell, and setting IndexTexture
 * swaps the model's texture. GetTextureIndex reads a texture number from a file name, and Remove
 * takes the model out of the engine.
 */
using Brume;
using System.IO;
using System.Drawing;

namespace RTSEngine
{
    /// <summary>
    /// Represents a Tile on the Map
    /// </summary>
    public class Tile
    {
        #region "Declarations"

        /// <summary>
        /// Edge length of a tile in world units; Initialize multiplies grid coordinates by it.
        /// </summary>
        public const float SIZE = 1f;

        private int _yLocation;
        private int _xLocation;

        private int _iHeight;
        private BrumeTexture _oTexture;
        private BrumeLightedObject _oModel;
        private string _strMapType;
        private int _iIndexModel;
        private int _iIndexTexture;

        #endregion

        #region "Properties"

        public int XLocation
        {
            get { return _xLocation; }
        }
        public int YLocation
        {
            get{return _yLocation;}
        }
        public int Height
        {
            get { return _iHeight; }
            set { _iHeight = value; }
        }
        public BrumeTexture Texture
        {
            get { return _oTexture; }
            set { _oTexture = value; }
        }
        public BrumeLightedObject Model
        {
            get { return _oModel; }
            set { _oModel = value; }
        }
        public int IndexModel
        {
            get { return _iIndexModel; }
        }
        public int IndexTexture
        {
            get { return _iIndexTexture; }
            set 
            {
                _iIndexTexture=value;
                // Relies on the model the constructor created, and looks the texture up in this
                // tile's map type.
                _oModel.RenderStates.Texture[0] = MapTexturesAndModelsManager.GetTextureFromId(value, _strMapType);
            }
        }

        #endregion

        #region "Constructors and destructors"

        public Tile(Brume.Brume pBrume, int pModelType, int pTexture, string pMapType, int x, int y)
        {
            _xLocation = x;
            _yLocation = y;
            _iIndexModel = pModelType;
            _iIndexTexture = pTexture;
            _strMapType = pMapType;
            _oTexture = MapTexturesAndModelsManager.GetTextureFromId(pTexture, pMapType);

            BrumeSquareMeshTextured s = MapTexturesAndModelsManager.GetModelFromId(pModelType);
            _oModel = new BrumeLightedObject(pBrume, "tile");
            _oModel.Mesh = s;
            _oModel.RenderStates.Texture[0] = _oTexture;
            _oModel.RenderStates.Lighted = true;
            _oModel.Orient(new BrumeVector(0, -1, 0), new BrumeVector(0, 0, 1));
            _oModel.Size = Tile.SIZE;
            _oModel.RenderStates.TextureStates[0].ColorArg1 = BrumeTextureParams.TArgTexture;
            _oModel.RenderStates.TextureStates[0].ColorArg2 = BrumeTextureParams.TArgDiffuse;
            // Colour stage 0 shades the tile's texture with the diffuse light.
            _oModel.RenderStates.TextureStates[0].ColorOperation = BrumeTextureParams.TOpModulate;
            _oModel.AddBoundingBox(new BrumeBoundingBox(new BrumeVector(-1, -1, 0), new BrumeVector(1, 1, 0)));            
        }
        
        #endregion

        #region Methods

        public void Initialize(int pX, int pY)
        {
            // Grid Y becomes world Z, so with SIZE 1, Initialize(3, 5) puts the model at (3, 0,
            // 5).
            _oModel.Pos = new BrumeVector(pX * SIZE, 0, pY * SIZE);
        }
        // extracts an index from a tile filename
        public static int GetTextureIndex(string filename)
        {
            filename = Path.GetFileNameWithoutExtension(filename);

            int iIndex = -1;

            // Scans back from the end to the last non-digit so that only the trailing digits are
            // kept. For grass12.png the name becomes grass12, the scan stops at the s at index 4,
            // and 12 is parsed.
            for (int i = filename.Length - 1; i >= 0; i--)
            {
                char c = filename[i];

                if (c < '0' || c > '9')
                {
                    iIndex = i;
                    break;
                }
            }
            // With an all-digit name the index stays -1 and the whole name is kept, so 7.png gives
            // 7.
            filename = filename.Substring(iIndex + 1);

            //the game must understand wich texture uses the tile
            try
            {
                return int.Parse(filename);
            }
            catch
            {
                // If the name has no trailing digits, or more digits than fit an int, int.Parse
                // throws and -1 is returned instead.
                return -1;
            }
        }
    
        /// <summary>
        /// remove all objects of the map before quitting
        /// </summary>
        public void Remove(Brume.Brume pBrume)
        {
            pBrume.RemoveObject(_oModel);
        }
        #endregion
        
    }
}
