/*
 * Describes a tower's plus-shaped attack area. An entity counts only when it lies almost exactly
 * on the tower's X or Z line and within half the range distance along that line. ShowRange builds
 * a parent object holding four arms of yellow unit squares, one per axis direction.
 * GetClosestEnnemyInRange picks the nearest entity that IsInRange accepts, using the distance
 * along the arm.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using RTSEngine.GameLogic;
using Brume;

namespace RTSEngine.Entities.Static.Buildings.Towers
{
    public class CrossRange : BaseRange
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

        public CrossRange(int pRangeDistance, Tower pTower, BrumeVector pLocation, Color pColor) : base(pRangeDistance, pTower)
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

        }

        public override void ShowRange()
        {
            _model = new BrumeObject(RTSEngineForm.Engine, "crossRange");
            // Each arm holds _iRangeDistance / 2 squares by integer division, placed at offsets 0,
            // 1, 2 and so on from the location. A range of 7 gives three squares per arm, at
            // offsets 0 to 2. Offset 0 appears in all four arms, so four squares overlap at the
            // centre. This first arm runs toward positive X.
            for (int i = 0; i < this._iRangeDistance / 2; i++)
            {
                BrumeSquareTextured straightSquare = new BrumeSquareTextured(RTSEngineForm.Engine, "d");
                straightSquare.Mesh.Init();
                straightSquare.Pos.X = this.Location.X+i;
                straightSquare.Pos.Y = this.Location.Y ;
                straightSquare.Pos.Z = this.Location.Z ;
                straightSquare.RenderStates.Texture[0] = RTSEngineForm.Engine.GetTexture("stary.jpg");
                straightSquare.Size = 1;
                straightSquare.Orient(new BrumeVector(0, -1, 0), new BrumeVector(0, 0, 1));
                straightSquare.RenderStates.AlphaBlending = BrumeRenderParams.AlphaBlendingNormal;
                straightSquare.RenderStates.UseOwnAmbientLight = true;
                straightSquare.RenderStates.AmbientLight = Color.Yellow;
                _model.AddChild(straightSquare);
            }
            // Second arm, same squares, running toward negative X.
            for (int i = 0; i < this._iRangeDistance / 2; i++)
            {
                BrumeSquareTextured straightSquare = new BrumeSquareTextured(RTSEngineForm.Engine, "d");
                straightSquare.Mesh.Init();
                straightSquare.Pos.X = this.Location.X-i;
                straightSquare.Pos.Y = this.Location.Y;
                straightSquare.Pos.Z = this.Location.Z;
                straightSquare.RenderStates.Texture[0] = RTSEngineForm.Engine.GetTexture("stary.jpg");
                straightSquare.Size = 1;
                straightSquare.Orient(new BrumeVector(0, -1, 0), new BrumeVector(0, 0, 1));
                straightSquare.RenderStates.AlphaBlending = BrumeRenderParams.AlphaBlendingNormal;
                straightSquare.RenderStates.UseOwnAmbientLight = true;
                straightSquare.RenderStates.AmbientLight = Color.Yellow;
                _model.AddChild(straightSquare);
            }
            // Third arm, running toward negative Z.
            for (int i = 0; i < this._iRangeDistance / 2; i++)
            {
                BrumeSquareTextured straightSquare = new BrumeSquareTextured(RTSEngineForm.Engine, "d");
                straightSquare.Mesh.Init();
                straightSquare.Pos.X = this.Location.X;
                straightSquare.Pos.Y = this.Location.Y;
                straightSquare.Pos.Z = this.Location.Z-i;
                straightSquare.RenderStates.Texture[0] = RTSEngineForm.Engine.GetTexture("stary.jpg");
                straightSquare.Size = 1;
                straightSquare.Orient(new BrumeVector(0, -1, 0), new BrumeVector(0, 0, 1));
                straightSquare.RenderStates.AlphaBlending = BrumeRenderParams.AlphaBlendingNormal;
                straightSquare.RenderStates.UseOwnAmbientLight = true;
                straightSquare.RenderStates.AmbientLight = Color.Yellow;
                _model.AddChild(straightSquare);
            }
            // Fourth arm, running toward positive Z.
            for (int i = 0; i < this._iRangeDistance / 2; i++)
            {
                BrumeSquareTextured straightSquare = new BrumeSquareTextured(RTSEngineForm.Engine, "d");
                straightSquare.Mesh.Init();
                straightSquare.Pos.X = this.Location.X;
                straightSquare.Pos.Y = this.Location.Y;
                straightSquare.Pos.Z = this.Location.Z+i;
                straightSquare.RenderStates.Texture[0] = RTSEngineForm.Engine.GetTexture("stary.jpg");
                straightSquare.Size = 1;
                straightSquare.Orient(new BrumeVector(0, -1, 0), new BrumeVector(0, 0, 1));
                straightSquare.RenderStates.AlphaBlending = BrumeRenderParams.AlphaBlendingNormal;
                straightSquare.RenderStates.UseOwnAmbientLight = true;
                straightSquare.RenderStates.AmbientLight = Color.Yellow;
                _model.AddChild(straightSquare);
            }

        }

        public override bool IsInRange(WorldEntity pEntity, out int pDistance)
        {
            float Xtower = this.Tower.X;
            float Ztower = this.Tower.Z;
            float X = pEntity.X;
            float Z = pEntity.Z;
            // The X test comes first, so an entity aligned on both axes, such as one on the
            // tower's own spot, measures its distance along Z. The 0.25 tolerance lets float
            // positions slightly off the exact line still count.
            if (Math.Abs(Xtower - X) < 0.25)
            {
                // Distance along the arm is truncated and compared inclusively against half the
                // range. With range 6, a tower at (10,10) and an entity at (10.1, 13.7) give a dx
                // of 0.1 and a distance of 3, and 3 <= 3, so the entity is in range.
                pDistance = (int)Math.Abs(Ztower - Z);
                return pDistance <= _iRangeDistance/2;
            }
            else if (Math.Abs(Ztower - Z) < 0.25)
            {
                pDistance = (int)Math.Abs(Xtower - X);
                return pDistance <= _iRangeDistance/2;
            }
            else
            {
                // Off both lines the entity is out of range, and int.MaxValue keeps it from
                // winning any nearest-distance comparison.
                pDistance = int.MaxValue;
                return false;
            }

        }
        public override WorldEntity GetClosestEnnemyInRange(Tower pTower, List<WorldEntity> pListEnnemies)
        {
            int iDistance = int.MaxValue;
            WorldEntity closestEntity = null;
            int currentDistance;

            foreach (WorldEntity entity in pListEnnemies)
            {
                // Entities at the tower's own location are skipped. Among the rest, strict
                // less-than keeps the first of equal distances, and null is returned when none
                // qualify.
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
