/*
 * Caches X meshes by name in one static dictionary shared by every caller, so each model is built
 * once and later requests for that name get the same mesh.
 */
using Brume;
using System.Collections.Generic;

namespace RTSEngine
{
    namespace Entities
    {
        /// <summary>
        /// Gère le chargement des entity models
        /// </summary>
        public class EntitiesModelLoader
        {
            private static Dictionary<string, BrumeXMesh> _lstMeshs = new Dictionary<string, BrumeXMesh>();

            public static BrumeXMesh GetModel(Brume.Brume pBrume,string pModelName)
            {
                if (_lstMeshs.ContainsKey(pModelName))
                    return _lstMeshs[pModelName];

                // The engine argument is used only on a cache miss.
                BrumeXMesh mesh = new BrumeXMesh(pBrume, pModelName,pModelName,false);
                _lstMeshs.Add(pModelName, mesh);
                return mesh;
            }
        }
    }
}
