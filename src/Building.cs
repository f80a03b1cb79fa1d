/*
 * A static world entity with a footprint and a green billboard bar that shows its remaining
 * constitution. The base constructor registers it with the entity manager, and this constructor
 * sets location, constitution and owner and builds the bar. UpdatePreviewPosition moves the model,
 * the location and the bar together. Hit shrinks the bar to the share of constitution left, and at
 * zero or below the entity leaves the engine, the manager and the map.
 */
using Brume;
using RTSEngine.Entities.Projectiles;
using RTSEngine.GameLogic;
using System.Drawing;

namespace RTSEngine
{
namespace Entities
{
namespace Static
{
namespace Buildings
{
    public class Building: WorldEntity
    {
        #region "Propriétés"
        
        #region Attributs
        private int _iWidth = 0;
        private int _iHeight = 0;
        /// <summary>
        /// Billboarded textured square drawn near the building; its XSize is the fraction of
        /// constitution left.
        /// </summary>
        private BrumeSquareTextured lifesquare;
        #endregion

        #region Propriété

        /// <summary>
        /// Propriété indiquant la longueur du bâtiment
        /// </summary>
        public int Width
        {
            get { return _iWidth; }
            set { _iWidth = value; }
        }
        /// <summary>
        /// Propriété indiquant la largeur du bâtiment
        /// </summary>
        public int Height
        {
            get { return _iHeight; }
            set { _iHeight = value; }
        }
	 
        #endregion

        #endregion

        #region "Constructeurs"

        public Building(BrumeVector pLocation, int pConstitution, int pOwnerID)
            :base()
        {
            _Location = pLocation;
            _iConstitution = pConstitution;
            // Current and maximum constitution start equal, so the bar begins at full width.
            _iConstitutionMax = pConstitution;
            _iOwnerId = pOwnerID;

            lifesquare = new BrumeSquareTextured(RTSEngineForm.Engine, "constitution");
            lifesquare.Mesh.Init();
            lifesquare.RenderStates.Texture[0] = RTSEngineForm.Engine.GetTexture(Brume.Brume.NO_IMAGE);
            lifesquare.Billboarding = true;
            lifesquare.HasGlobalSize = false;
            lifesquare.YSize = 0.05f;
            lifesquare.RenderStates.UseOwnAmbientLight = true;
            lifesquare.RenderStates.AmbientLight = Color.FromArgb(0, 255, 0);
            lifesquare.Pos = _Location;
            lifesquare.RenderStates.Lighted = true;
            // The bar sits one unit up in Y and 0.8 back along Z from the location, and
            // UpdatePreviewPosition applies the same offsets.
            lifesquare.Pos.Y += 1;
            lifesquare.Pos.Z -= 0.8f;
        }
        #endregion

        #region "Méthodes publiques"
		/// <summary>
		/// Mise à jour de la position de la tour en construction
		/// </summary>
		/// <param name="pLocation">Position</param>
		public virtual void UpdatePreviewPosition(BrumeVector pLocation)
		{
			_object.Pos = pLocation;
			_Location = pLocation;

            lifesquare.Pos = pLocation;
            lifesquare.Pos.Y += 1;
            lifesquare.Pos.Z -= 0.8f;
		}

        public override void Update(GameMap pGameMap, float pElapsedTime)
        {
           
        }

        public override void Hit(Projectile pProjectile)
        {
            Constitution -= pProjectile.Damage;
            // The cast to float comes before the division, because integer division would give 0
            // for any partial health. With 250 maximum and 228 left, the width is 0.912.
            lifesquare.XSize = (float)Constitution / ConstitutionMax;
            if (Constitution <= 0)
            {
                // This path calls Remove and GameMap.RemoveBuilding directly, so it neither sets
                // IsAlive nor raises Removed the way WorldEntity.Hit(int) does.
                Remove();
                GameMap.RemoveBuilding(this);
            }
        }

        /// <summary>
        /// The model and bar leave the engine, and the entity leaves the entity manager.
        /// </summary>
        public override void Remove()
        {
            RTSEngineForm.Engine.RemoveObject(_object);
            RTSEngineForm.Engine.RemoveObject(lifesquare);
            RTSEngineForm.Engine.WorldEntitiesManager.Remove(this);
        }

        #endregion
    }
}
}
}
}
