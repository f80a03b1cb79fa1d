/*
 * Shares one lazily created instance that holds the engine and a cache of square tile meshes keyed
 * by model id. Initialize must set the engine before the static texture and model lookups run,
 * because they dereference it.
 */
using System.Collections.Generic;
using Brume;

namespace RTSEngine
{
    public class MapTexturesAndModelsManager
    {
        private static MapTexturesAndModelsManager singleton = null;
        
        public static MapTexturesAndModelsManager GetInstance()
        {
            if (singleton == null)
                singleton = new MapTexturesAndModelsManager();
            return singleton;
        }

        /// <summary>
        /// The next GetInstance then builds a fresh instance with no engine and an empty cache, so
        /// Initialize is needed again.
        /// </summary>
        public static void DestroyInstance()
        {
            singleton = null;
        }

        Brume.Brume _oBrume = null;


        private Dictionary<int, BrumeSquareMeshTextured> _precachedMeshs = new Dictionary<int, BrumeSquareMeshTextured>();

        public void Initialize(Brume.Brume pBrume)
        {
            _oBrume = pBrume;
        }

        public static BrumeTexture GetTextureFromId(int pId, string pMapType)
        {
            MapTexturesAndModelsManager instance = GetInstance();
            // The file name is the map type followed by the id: type "grass" with id 3 asks for
            // "grass3.jpg".
            return instance._oBrume.GetTexture(string.Format("{0}{1}.jpg", pMapType, pId));
        }

        public static BrumeSquareMeshTextured GetModelFromId(int pId)
        {
            MapTexturesAndModelsManager instance = GetInstance();

            // Each id builds its mesh only once, and later calls return that same object.
            if (instance._precachedMeshs.ContainsKey(pId))
                return instance._precachedMeshs[pId];
            else
            {
                var mesh = new BrumeSquareMeshTextured(instance._oBrume, "baseTile" + pId, 0, 0);
                mesh.Init();
                instance._precachedMeshs.Add(pId, mesh);
                return mesh;
            }

        }
    }
}
