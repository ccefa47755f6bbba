/*
 * Runs one computer-controlled ship that moves each frame along its heading angle, steers toward a
 * chosen destination, and attacks either an alien ship or the user's plasma gun. All world access
 * goes through the static CurrentReality, which must be set before any ship is built. The
 * constructor also rewrites the static ComfortZone that every instance shares. Update moves the
 * ship, then runs UpdateArtificialIntelligence, which turns the ship, picks new destinations with
 * the ChangeDestination methods, and fires through ShootBullet and ShootRocket when HasShoot
 * reports that the target is lined up.
 */
using System;
using Microsoft.Xna.Framework;
namespace HumanInvasion_Particles
{
	class HumanShip
	{
		// if someone wants to implement multiple humanships, define
		// CurrentReality to equal the specific reality.
		public const float PI = 3.1415927f;
		/// <summary>
		/// The counter starts at this value, so the first attacking frame fires. After that it
		/// counts 0 to 5 before firing again, which gives one bullet every 6 frames.
		/// </summary>
		public const byte BulletReloadTime = 5;
		/// <summary>
		/// One step is PI/100, so a full circle takes 200 steps, the same as MaxTurningCount. A
		/// ship that keeps turning past that count has swept every heading.
		/// </summary>
		public const float AbsTurningRotationalSpeed = PI/100;
		public const float ControlPointDestinationRadius = 40f;
		public const int MaxTurningCount = 200;
		/// <summary>
		/// The constructor reads ScreenSafeZone, UserPlasmaGun, AlienShips and RandomObject from
		/// this, so it must be assigned before any HumanShip is created.
		/// </summary>
		public static Reality CurrentReality;
		public	byte SpriteType;
		public	Vector2 CurrentCenterPosition;
		public	float AbsMovementSpeed;
		public	float RealSizeY;
		public	Vector2 FrontWeapon;
		public	Vector2 BackPropulsion;
		/// <summary>
		/// This is static and is recomputed by every constructor, so all ships share the zone built
		/// from the last one.
		/// </summary>
		public static Rectangle ComfortZone;
		public	byte BulletType;
		public	byte RocketType;
		public	byte BulletReloadCounter;
		public	float CurrentDirectionRealAngle;
		public	bool IsTurning;
		public	int TurnDirection;// 1 k crece y -1 si decrece.
		// El obj a dónde voy
		public	Vector2 CurrentDestination;
		// Este área es para determinar cuando su objetivo intermedio se ha
		// logrado
		public	float CurrentDestinationRadius;
		// probabilidad de elegir el enemigo como el siguiente control point.
		public	float Agresiveness;
		// un índice arbitrario que hace referencia a una nave alien
		public	int EnemyIndex;
		public	bool IsAttacking;
		public	bool IsReturningToComfortZone;
		/// <summary>
		/// Counts the rotation steps taken since the current destination was chosen without the
		/// ship facing it.
		/// </summary>
		public	int TurningCounter;		
		/// <summary>
		/// Scratch vector reused by HasShoot and IsAimingToDestination. Its Y is negated from
		/// screen coordinates to match the angle convention.
		/// </summary>
		Vector2 ToDestination;
		Vector2 UnitaryDirection;
		public HumanShip(Vector2 StartPosition,
			float RealSizeY,
			float AbsMovementSpeed,
			float Agresiveness,
			byte BulletType,
			byte RocketType,
			byte SpriteType)
		{
			CurrentCenterPosition	= StartPosition;
			this.RealSizeY = RealSizeY;
			this.AbsMovementSpeed = AbsMovementSpeed;
			this.Agresiveness = Agresiveness;
			this.BulletType = BulletType;
			this.RocketType = RocketType;
			this.SpriteType = SpriteType;
			CurrentDestination = new Vector2();
			FrontWeapon = new Vector2();
			BackPropulsion = new Vector2();
			IsAttacking = false;
			BulletReloadCounter = BulletReloadTime;
			UnitaryDirection = new Vector2();
			ToDestination = new Vector2();
			ComfortZone = new Rectangle();
			// The zone is the middle 60% of the safe width and a band one third tall starting a
			// sixth down. For a 1000x600 safe zone at the origin this gives X=200, Y=100, W=600,
			// H=200.
			ComfortZone.X = CurrentReality.ScreenSafeZone.X + CurrentReality.ScreenSafeZone.Width/5;
			ComfortZone.Y = CurrentReality.ScreenSafeZone.Y + CurrentReality.ScreenSafeZone.Height/6; 
			ComfortZone.Width = (int) Math.Round(CurrentReality.ScreenSafeZone.Width * 0.6f);
			ComfortZone.Height = (int) Math.Round(CurrentReality.ScreenSafeZone.Height * (1/3f) );
			CurrentDirectionRealAngle = 3f/2f*PI;//Angulo donde la cima da exactamente a 0 grados, se aumenta en contra de las manecillas del reloj. 
			// The target is chosen first. The first destination is always a comfort-zone point, so
			// a new ship starts out returning.
			AssignEnemy();
			ChangeDestinationToComfortZone();
			
		}
		public void ShootBullet()
		{
			// The nose position is refreshed from the current position and angle so the flash and
			// projectile spawn at the front.
			UpdateFrontWeapon();
			CurrentReality.StartBulletShootFlash(FrontWeapon,CurrentDirectionRealAngle);
			CurrentReality.StartBullet(FrontWeapon,CurrentDirectionRealAngle,BulletType);
			// efecto de sonido
			CurrentReality.soundBank.PlayCue("BulletShoot");
		}
		public void ShootRocket()
		{
			UpdateFrontWeapon();
			CurrentReality.StartBulletShootFlash(FrontWeapon,CurrentDirectionRealAngle);
			CurrentReality.StartDirectedRocket(FrontWeapon,CurrentDirectionRealAngle,RocketType);
			// efecto de sonido
			CurrentReality.soundBank.PlayCue("RocketLaunch");
		}
		/// <summary>
		/// The ship is aimed if its heading is within 3 rotation steps of an alien ship, or 2 steps
		/// of the plasma gun. If the alien slot is null, the method only reassigns the target and
		/// returns false.
		/// </summary>
		public bool HasShoot()
		{
			bool Response = false;
			float AngleToAim;
			float RelativeAngle;
			if(EnemyIndex>-1)
			{
				if(CurrentReality.AlienShips.AlienShipList[EnemyIndex]==null)
				{
					//recalcular
					AssignEnemy();	
				}
				else
				{
				ToDestination.X = CurrentReality.AlienShips.AlienShipList[EnemyIndex].CurrentCenterPosition.X-CurrentCenterPosition.X;
				// Screen Y grows downward, so the difference is negated before GetRealAngle.
				ToDestination.Y = -(CurrentReality.AlienShips.AlienShipList[EnemyIndex].CurrentCenterPosition.Y-CurrentCenterPosition.Y);
				AngleToAim = CurrentReality.GetRealAngle(ToDestination);
				RelativeAngle = Math.Abs(AngleToAim-CurrentDirectionRealAngle);
				     // This takes the shorter way around the circle. For example, aim 0.05 and
				     // heading 6.25 give 6.2 apart, which becomes about 0.083.
				     RelativeAngle = Math.Min(RelativeAngle,2*PI-RelativeAngle);
				Response = RelativeAngle <= AbsTurningRotationalSpeed*3;
			}
			}else
			{
				ToDestination.X = CurrentReality.UserPlasmaGun.CenterPosition.X-CurrentCenterPosition.X;
				ToDestination.Y = -(CurrentReality.UserPlasmaGun.CenterPosition.Y-CurrentCenterPosition.Y);
				AngleToAim = CurrentReality.GetRealAngle(ToDestination);
				RelativeAngle = Math.Abs(AngleToAim-CurrentDirectionRealAngle);
				     RelativeAngle = Math.Min(RelativeAngle,2*PI-RelativeAngle);
				Response = RelativeAngle <= AbsTurningRotationalSpeed*2;
				
			}
			return Response;
		}
		/// <summary>
		/// Uses the same 2-step tolerance as aiming at the plasma gun. It tells
		/// UpdateArtificialIntelligence when to stop rotating.
		/// </summary>
		public bool IsAimingToDestination()
		{
			ToDestination.X = CurrentDestination.X-CurrentCenterPosition.X;
			ToDestination.Y = -(CurrentDestination.Y-CurrentCenterPosition.Y);
			float AngleToAim = CurrentReality.GetRealAngle(ToDestination);
			float RelativeAngle = Math.Abs(AngleToAim-CurrentDirectionRealAngle);
			     RelativeAngle = Math.Min(RelativeAngle,2*PI-RelativeAngle);
			return RelativeAngle <= AbsTurningRotationalSpeed*2;
		}
		public void AssignEnemy()
		{
			// LA nave solo tiene en cuenta al plasmagun y otras alien ships
			if(CurrentReality.UserPlasmaGun.PlasmaEnergy==0)
			{
				// An index of -1 means the plasma gun is the target. That happens when its energy
				// is zero or when no alien ships are active.
				EnemyIndex =-1;
			}
			else
			{
			
				if(CurrentReality.AlienShips.ActiveAlienShips==0)
				{
					EnemyIndex=-1;
				}else
				{
					// Picks k from 1 to ActiveAlienShips, then scans for the k-th non-null slot.
					// The list [null, A, null, B] with k=2 ends with i=4, and the step after the
					// loop turns that into index 3 (B). The scan expects at least k non-null
					// slots.
					EnemyIndex = 1+CurrentReality.RandomObject.Next(10000) % (CurrentReality.AlienShips.ActiveAlienShips);
					int i = 0;
					int j = 0;
					while(j!=EnemyIndex)
					{
						if(CurrentReality.AlienShips.AlienShipList[i]!=null)
						{
							j++;
						}
						i++;
					}
					i--;
					EnemyIndex = i;
				}
			}
		}
		public void ChangeDestinationToComfortZone()
		{
			// Picks a uniformly random point inside the comfort zone and puts the ship in
			// returning mode with a random turn direction.
			CurrentDestination.X = (float)(ComfortZone.X + CurrentReality.RandomObject.NextDouble()*ComfortZone.Width);
			CurrentDestination.Y = (float)(ComfortZone.Y + CurrentReality.RandomObject.NextDouble()*ComfortZone.Height);
			CurrentDestinationRadius = ControlPointDestinationRadius;
			IsTurning = true;
			TurningCounter = 0;
			IsReturningToComfortZone = true;
			switch(CurrentReality.RandomObject.Next(2))
			{
				case(0):TurnDirection = 1;break;
				case(1):TurnDirection = -1;break;
			}
		}
		public void ChangeDestinationToScreen()
		{
			// Agresiveness works as a probability in 0 to 1 of heading for the target instead of a
			// random screen point.
			if(CurrentReality.RandomObject.NextDouble() <= Agresiveness)
			{
				if(EnemyIndex >-1)
				{
					if(CurrentReality.AlienShips.AlienShipList[EnemyIndex]==null)
					{
						// The slot is empty, so only a new target is picked. The destination stays
						// as it was, but turning still restarts below.
						AssignEnemy();
					}
					else
					{
					// Vector2 is a struct, so this is a snapshot of the alien ship's position and
					// does not follow it as it moves.
					CurrentDestination = CurrentReality.AlienShips.AlienShipList[EnemyIndex].CurrentCenterPosition;
					CurrentDestinationRadius = CurrentReality.AlienShips.AlienShipList[EnemyIndex].RealSizeY;			
					}
				}
				else
				{
					CurrentDestination = CurrentReality.UserPlasmaGun.CenterPosition;
					CurrentDestinationRadius = CurrentReality.UserPlasmaGun.Diameter/2;
					
				}

			}else
			{
				// Any point on the whole screen, not just the comfort zone.
				CurrentDestination.X = (float)(CurrentReality.RandomObject.NextDouble()*CurrentReality.ScreenDimensions.X);
				CurrentDestination.Y = (float)(CurrentReality.RandomObject.NextDouble()*CurrentReality.ScreenDimensions.Y);
				CurrentDestinationRadius = ControlPointDestinationRadius;
				
			}
			IsTurning = true;
			TurningCounter = 0;
			IsReturningToComfortZone = false;
			// movimiento aleatorio de rotacion.
			switch(CurrentReality.RandomObject.Next(2))
			{
				case(0):TurnDirection = 1;break;
				case(1):TurnDirection = -1;break;
			}			
		}
		public void UpdateFrontWeapon()
		{
			// The nose lies half the ship length ahead. Sin is subtracted because screen Y points
			// down.
			FrontWeapon.X = (float)(CurrentCenterPosition.X + (RealSizeY/2 * Math.Cos(CurrentDirectionRealAngle)));
			FrontWeapon.Y = (float)(CurrentCenterPosition.Y - (RealSizeY/2 *Math.Sin (CurrentDirectionRealAngle)));
		}
		public void UpdateBackPropulsion()
		{
			// Mirror of UpdateFrontWeapon: the tail lies half the length behind the center.
			BackPropulsion.X = (float)(CurrentCenterPosition.X - (RealSizeY/2 * Math.Cos(CurrentDirectionRealAngle)));
			BackPropulsion.Y = (float)(CurrentCenterPosition.Y + (RealSizeY/2 *Math.Sin (CurrentDirectionRealAngle)));
		}		
		public void UpdateArtificialIntelligence()
		{	
			if(IsTurning)
			{
				// rotar
				CurrentDirectionRealAngle +=TurnDirection*AbsTurningRotationalSpeed;
				// One step is far smaller than 2*PI, so a single correction keeps the angle within
				// 0 to 2*PI.
				if( CurrentDirectionRealAngle > 2*PI)
				{
					CurrentDirectionRealAngle -= 2*PI;
				}else if (CurrentDirectionRealAngle<0)
				{
					CurrentDirectionRealAngle += 2*PI;
				}
			}
			
			// si está encarando su destino
			if(IsTurning)
			{
				if(IsAimingToDestination())
				{
					IsTurning = false;
				}
				else
				{
					TurningCounter++;
					// After more than a full revolution without facing the destination, a
					// returning ship picks a new comfort point. Otherwise it reverses its spin.
					if(TurningCounter>MaxTurningCount)
					{
						if(IsReturningToComfortZone)
						{
							ChangeDestinationToComfortZone();
						}else
						{
							// es momento de hacer que de la vuelta
							TurnDirection*=-1;
							TurningCounter=0;
						}
					}
				}
			}
			
			if(!IsReturningToComfortZone)
			{
				// Leaving the comfort zone while roaming sends the ship back to a comfort point.
				if(CurrentCenterPosition.X < ComfortZone.X || CurrentCenterPosition.X > ComfortZone.X + ComfortZone.Width
				   || CurrentCenterPosition.Y < ComfortZone.Y || CurrentCenterPosition.Y > ComfortZone.Y + ComfortZone.Height)
				{
					ChangeDestinationToComfortZone();
				}else
				{// si no está saliendo de la ComfortZone...
					// The ship reached its destination. Otherwise there is a 40 in 10000 (0.4%)
					// chance per frame of retargeting.
					if((CurrentCenterPosition-CurrentDestination).Length() < CurrentDestinationRadius)
					{
						// si ya estoy en mi destino
						ChangeDestinationToScreen();
					}else if(CurrentReality.RandomObject.Next(10000) <40)
					{
						// cambio de objetivo (agresividad)
						ChangeDestinationToScreen();
					}
				}
			}else
			{// si voy de regreso para la ComfortZone.
				// A returning ship retargets on arrival. It also has a 1% chance per frame of
				// retargeting, but only while strictly inside the zone.
				if((CurrentCenterPosition-CurrentDestination).Length() < CurrentDestinationRadius)
				{
					ChangeDestinationToScreen();
				}else if(CurrentReality.RandomObject.Next(1000) < 10)
				{
					// cambio de objetivo (agresividad)
					if(CurrentCenterPosition.X > ComfortZone.X && CurrentCenterPosition.X < ComfortZone.X + ComfortZone.Width
				   		&& CurrentCenterPosition.Y > ComfortZone.Y && CurrentCenterPosition.Y < ComfortZone.Y + ComfortZone.Height)
					{
						// solo si ya estoy en la región de confort :)
						ChangeDestinationToScreen();
					}
				}
			}
			if(IsAttacking)
			{
				if(RocketType!=0)
				{
					// With an Agresiveness of 0.5 this gives a 2% chance per frame of firing a
					// rocket. The bullet logic below still runs in that same frame.
					if(CurrentReality.RandomObject.NextDouble() < Agresiveness/25)
					{
						ShootRocket();
						IsAttacking = false;
						ChangeDestinationToComfortZone();
					}
				}
				
				// A bullet fires whenever the counter has reached the reload time. Otherwise the
				// counter only advances.
				if(BulletReloadCounter == BulletReloadTime)
				{
					ShootBullet();
					BulletReloadCounter = 0;
				}else
				{
					BulletReloadCounter++;
				}
				// Elijo lo primero porque así no ejecuto el otro codigo.
				if(CurrentDirectionRealAngle<PI || (CurrentReality.RandomObject.Next(1000)<50 && !HasShoot()) )
				{
					// probabilidad de olvidarse que dispara y volver al proceso de cambiar objetivos
					IsAttacking = false;
					// Resetting to the full reload time makes the next attack fire on its first
					// frame.
					BulletReloadCounter = BulletReloadTime;
				}
			}else
			{
				// An attack starts only when the current target is lined up.
				if(HasShoot())
				{
					// empezar a atacar hasta que haya terminado o se olvide.
					IsAttacking = true;
				}
			}
		}
		/// <summary>
		/// Moves the ship first, so the AI works from the new position. It then has a 1000 in 5000
		/// (20%) chance per frame of emitting propulsion particles.
		/// </summary>
		public void Update()
		{
			// actualización de posición
			CurrentCenterPosition.X += (float) (AbsMovementSpeed*Math.Cos(CurrentDirectionRealAngle));
			// Subtracting makes angles below PI move the ship up the screen.
			CurrentCenterPosition.Y -= (float) (AbsMovementSpeed*Math.Sin(CurrentDirectionRealAngle));
			// actualización de su inteligencia artifical
			UpdateArtificialIntelligence();
			// actualizar el cola de la nave y liberar partículas.
			if(CurrentReality.RandomObject.Next(5000) < 1000)
			{
				UpdateBackPropulsion();
				// Adding PI points the exhaust opposite the heading.
				CurrentReality.StartFuelPropulsionFluid(BackPropulsion,CurrentDirectionRealAngle+PI);
			}
		}
	}
}
