/*
 * Models one particle that moves in a straight line and shifts its colour and size from start to
 * end values over its lifetime. Update is the per-frame entry point. It adds the elapsed time to
 * the age, moves the position along Direction by Speed, then recomputes colour and size from the
 * new age. Colour and size are not stepped frame by frame but derived each time from Age over
 * MaxAge, so setting Age directly jumps the particle to that point of its life.
 */
using System;
using Brume;
using System.Drawing;

namespace RTSEngine.Effects.Particles
{
    // represents a particle
    class Particle
    {
        private float _fAge;
        private float _fMaxAge;

        private Color _beginningColor;
        private Color _endColor;
        private Color _color;
        private BrumeVector _direction;
        private BrumeVector _position;

        private float _fSpeed;

        private float _fBeginningSize;
        private float _fEndSize;
        private float _fSize;

        public float Age
        {
            get { return _fAge; }
            set { _fAge = value; }
        }
        public float MaxAge
        {
            get { return _fMaxAge; }
            set { _fMaxAge = value; }
        }
        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }
        public Color BeginningColor
        {
            get { return _beginningColor; }
            set { _beginningColor = value; }
        }
        public Color EndColor
        {
            get { return _endColor; }
            set { _endColor = value; }
        }
        public BrumeVector Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }
        public BrumeVector Position
        {
            get { return _position; }
            set { _position = value; }
        }
        public float Speed
        {
            get { return _fSpeed; }
            set { _fSpeed = value; }
        }

        public float BeginningSize
        {
            get { return _fBeginningSize; }
            set { _fBeginningSize = value; }
        }
        public float EndSize
        {
            get { return _fEndSize; }
            set { _fEndSize = value; }
        }
        public float Size
        {
            get { return _fSize; }
            set { _fSize = value; }
        }

        // updates the particle
        public void Update(float pElapsedTime)
        {
            if (_fAge > _fMaxAge)
                Remove();

            _fAge += pElapsedTime;

            // Displacement is elapsed time times speed times the direction vector, so a unit
            // direction moves Speed units per time unit; for example, elapsed 0.5 at speed 4 moves
            // two units.
            _position += pElapsedTime * _fSpeed * _direction;
            this.UpdateColor(pElapsedTime);
            this.UpdateSize(pElapsedTime);
        }
        // updates the color of the particle
        private void UpdateColor(float pElapsedTime)
        {
            // compute each component color
            float fDiffR = _endColor.R - _beginningColor.R;
            float fDiffG = _endColor.G - _beginningColor.G;
            float fDiffB = _endColor.B - _beginningColor.B;

            // Negative channel differences are clamped to zero, so a channel whose end value is
            // lower than its start stays at the start value instead of falling.
            if (fDiffR < 0)
                fDiffR=0;
            if (fDiffG < 0)
                fDiffG = 0;
            if (fDiffB < 0)
                fDiffB = 0;

            // Linear interpolation by age fraction: begin R 100, end R 200, age 3 of max age 4
            // gives 100 + 3 * 100 / 4 = 175. No alpha is passed, so the result is fully opaque.
            _color = Color.FromArgb((int)(_beginningColor.R + _fAge * fDiffR / _fMaxAge),
                (int)(_beginningColor.G + _fAge * fDiffG / _fMaxAge),
                (int)(_beginningColor.B + _fAge * fDiffB / _fMaxAge));
        }

        // updates the size of the particle
        private void UpdateSize(float pElapsedTime)
        {
            float fDiffSize = _fEndSize - _fBeginningSize;
            // Same linear blend as the colour but without clamping, so size can shrink: begin 2,
            // end 0, age 1 of 4 gives 1.5.
            _fSize = _fBeginningSize + _fAge * fDiffSize / _fMaxAge;
        }
        private void Remove()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
