using Microsoft.Xna.Framework;

namespace HumanInvasion_Particles
{
    /// <summary>
    /// A shock wave grows from MinDiameter to MaxDiameter in 25 equal steps and dims as the
    /// diameter grows.
    /// </summary>
    class ShockWave
    {
        // Center position: position of the explosion center
        public Vector2 CenterPosition;

        // Current diameter: current diameter of the circunference
        public float CurrentDiameter;

        // Diameter increase: increase of diameter between updates
        public float DiameterIncrease;

        // Minimum and maximum diameter: lengths of the shock wave circunference WHITOUT external forces
        public float MinDiameter;
        public float MaxDiameter;

        // Current intensity: the light intensity of the explosion
        public float CurrentIntensity;

        // Intensity initial: used in movement
        public float IntensityK;

        // Sprite type: to decide which sprite is drawed
        public byte SpriteType;

        public ShockWave(Vector2 CenterPosition,float MinDiameter,float MaxDiameter,byte SpriteType)
        {
            this.CenterPosition = CenterPosition;
            this.MinDiameter = MinDiameter;
            this.MaxDiameter = MaxDiameter;
            this.SpriteType = SpriteType;
            CurrentDiameter = MinDiameter;
            // Step size, e.g. Min 10 and Max 60 gives 2 per update, so Dies turns true after 26
            // updates.
            DiameterIncrease = (MaxDiameter - MinDiameter) / 25f;
            // Makes intensity 255 at MinDiameter and fall with the square of the diameter: at
            // twice MinDiameter it is 63.75.
            IntensityK = 255f * MinDiameter * MinDiameter;
        }
        public bool Dies()
        {
            if (CurrentDiameter > MaxDiameter)
            {
                return true;
            }
            return false;
        }      
        public void Update()
        {
            CurrentDiameter += DiameterIncrease;
            // CurrentIntensity stays 0 until the first Update, and a zero MinDiameter gives 0
            // intensity throughout.
            CurrentIntensity = IntensityK / (CurrentDiameter * CurrentDiameter);
        }
    }
}
