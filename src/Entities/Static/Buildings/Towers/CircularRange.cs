/*
 * Describes a tower's circular attack area: an entity counts as in range when its flat X-Z
 * distance to the tower is below the tower's RangeDistance. ShowRange creates a textured ground
 * square tinted with the range colour, starting at size zero. The square then grows on each move
 * event until its size reaches the range distance. GetClosestEnnemyInRange uses IsInRange to pick
 * the nearest candidate.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using RTSEngine.GameLogic;
using Brume;

namespace RTSEngine.Entities.Static.Buildings.Towers
{
    public class CircularRange : BaseRange
    {
        System.Drawing.Color _color;
        BrumeVector _location;

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }
        public BrumeVector Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public CircularRange(int pRangeDistance, Tower pTower, BrumeVector pLocation, Color pColor):base(pRangeDistance,pTower)
        {
            _tower = pTower;
            _iRangeDistance = pRangeDistance;
            _location = pLocation;
            _color = pColor;
        }

        public override void SetPosition(BrumeVector pLocation)
        {
            base.SetPosition(pLocation);
            // After the base move, the marker's height is forced to 0.1 whatever Y was given.
            if (_model != null)
                _model.Pos.Y = 0.1f;
        }
        void _model_MoveEvent(BrumeObject obj, float fElapsedTime)
        {
            if (_model.Size < _iRangeDistance)
                _model.Size += fElapsedTime * 0.01f;


        }

        public override void ShowRange()
        {
            _model = new BrumeSquareTextured(RTSEngineForm.Engine, "d");
            _model.Mesh.Init();
            _model.Orient(new BrumeVector(0, -1, 0), new BrumeVector(0, 0, 1));
            _model.RenderStates.Texture[0] = RTSEngineForm.Engine.GetTexture("range.jpg");
            _model.RenderStates.AlphaBlending =BrumeRenderParams.AlphaBlendingNormal;
            _model.RenderStates.UseOwnAmbientLight = true;
            _model.RenderStates.AmbientLight = _color;
            _model.Pos =_location;
            _model.Pos.Y += 0.1f;
            _model.Size = 0;
            _model.MoveEvent+=new BrumeObjectMoveDelegate(_model_MoveEvent);

        }

        public override bool IsInRange(WorldEntity pBuilding, out int pDistance)
        {
            float Xtower = this.Tower.X;
            float Ztower = this.Tower.Z;
            float X = pBuilding.X;
            float Z = pBuilding.Z;
         // Distance is truncated to an int and compared strictly: a tower at (0,0) and an entity
         // at (3,4) give 5, which is out of a range of 5, while a distance of 4.9 truncates to 4.
         pDistance =(int)Math.Sqrt((Xtower - X) * (Xtower - X) + (Ztower - Z) * (Ztower - Z));
        if(pDistance<Tower.RangeDistance)
            return true;
            else return false;
        }
        public override WorldEntity GetClosestEnnemyInRange(Tower pTower, List<WorldEntity> pListEnnemies)
        {
            int iDistance = int.MaxValue;
            WorldEntity closestEntity = null;
            int currentDistance;

            foreach (WorldEntity entity in pListEnnemies)
            {
                // Candidates standing at the tower's own location are skipped. Ties keep the first
                // entity found, and an empty or all-out-of-range list yields null.
                if (entity.Location == pTower.Location)
                    continue;

                if (this.IsInRange(entity, out currentDistance))
                {
                    if (currentDistance < iDistance)
                    {
                        iDistance = currentDistance;
                        closestEntity = entity;
                    }
                }
            }
            return closestEntity;
        }
    }
}
