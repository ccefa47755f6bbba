using Microsoft.Xna.Framework;

namespace HumanInvasion_Particles
{
    /// <summary>
    /// A short-lived light effect that fades from full intensity by a fixed amount each update.
    /// </summary>
    class Flash
    {
        // constants
        // flash facts
        // how much intensity decreases with each flash frame
        public const float IntensityDecrease = 18F;


        // maximum flash intensity
        public const byte MaxIntensity = 255;


        // minimum flash intensity
        public const byte MinIntensity = 0;


        // death intensity
        // flashes with lighter intensity will just disappear
        public const float DeathIntensity = 20F;


        // fields
        // primary properties
        // current flash intensity, 0-255
        public float CurrentIntensity;


        // sprite rotation
        public float RealAngle;


        // current flash center position
        public Vector2 FlashOrigin;


        // current flash diameter in pixels
        public float Diameter;


        // sprite that should be used
        public byte SpriteType;


        // constructor sets all required flash properties
        public Flash( Vector2 FlashOrigin, float Diameter )
        {
            this.FlashOrigin = FlashOrigin;
            this.Diameter = Diameter;


            // default sprite
            SpriteType = 7;


            // no rotation
            RealAngle = 0F;


            // full intensity
            CurrentIntensity = MaxIntensity;
        }


        // constructorr with a few more specific paramters
        public Flash( Vector2 FlashOrigin, float Diameter, float RealAngle, byte SpriteType )
        {
            this.FlashOrigin = FlashOrigin;
            this.Diameter = Diameter;
            this.RealAngle = RealAngle;
            this.SpriteType = SpriteType;


            // full intensity
            CurrentIntensity = MaxIntensity;
        }


        // returns true when the flash should die because the intensity is too low
        public bool Dies()
        {
            // With 255 start and 18 per update the intensity reaches 21 after 13 updates and 3
            // after 14, so Dies turns true on the 14th update.
            return CurrentIntensity <= DeathIntensity;
        }


        // updates flash properties
        public void Update()
        {
            // stop updates if the flash has reached its minimum intensity
            if ( CurrentIntensity == MinIntensity )
            {
                // Once intensity reaches 0 it stays there, so further updates leave it unchanged.
                return;
            }


            // reduce intensity
            CurrentIntensity -= IntensityDecrease;


            // cap intensity
            if ( CurrentIntensity < MinIntensity )
            {
                // Prevents a negative intensity, which would not fit a 0..255 alpha.
                CurrentIntensity = MinIntensity;
            }
        }
    }
}
