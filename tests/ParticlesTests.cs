/*
 * Runs the particle simulation deterministically by calling BounceBox's private timer_Tick handler
 * in a loop, so a test controls exactly how many steps run. Balls are placed with set positions
 * and directions, and the tests check collisions, wall and barrier bounces, gravity, attraction,
 * temperature and energy scaling, pressure counting and chemical reactions. The file also checks
 * the vector types and Arrow on their own. It uses the reflection helper Private from
 * GasLawsTests.cs.
 */
using System;
using System.Drawing;
using Particles;
using Particles.Chemicals;
using Particles.Vectors;
using Xunit;

public class ParticlesTests{
	/// <summary>
	/// Each call is one simulation step, with no real timer or waiting.
	/// </summary>
	static void Tick(BounceBox box, int times){
		for(int i = 0; i < times; i++)
			Private.Call(typeof(BounceBox), box, "timer_Tick");
	}
	/// <summary>
	/// Position and direction are set after AddBall, so the test's values are the ones the box
	/// steps from.
	/// </summary>
	static Ball Place(BounceBox box, Ball ball, float x, float y, double vx, double vy){
		box.AddBall(ball);
		ball.Pos = new PointF(x, y);
		ball.DirectionVector = new VectorD(vx, vy);
		return ball;
	}
	static Ball NewBall(BounceBox box){
		return new Ball(6, Color.Green, new PointF(), box, true, 1.0);
	}

	[Fact]
	public void BallsMoveBounceAndSwapVelocitiesHeadOn(){
		BounceBox box = new BounceBox();
		Ball left = Place(box, NewBall(box), 100, 100, 2, 0);
		Ball right = Place(box, NewBall(box), 120, 100, -2, 0);
		// Starting at x = 590 with vx = 3, it meets the right wall within three ticks and comes
		// back with vx = −3, while y moves 300 → 303 at vy = 1.
		Ball nearWall = Place(box, NewBall(box), 590, 300, 3, 1);
		box.StartBalls();
		Assert.Equal(BounceBoxState.Running, box.State);
		Tick(box, 3);
		Assert.Equal(-2, left.DirectionVector.X, 6);
		Assert.Equal(2, right.DirectionVector.X, 6);
		Assert.Equal(-3, nearWall.DirectionVector.X);
		Assert.Equal(303, nearWall.Pos.Y, 3);

		box.ChangeTemp(2);
		// Before, the speeds are 2, 2 and √10, giving ½v² = 2 + 2 + 5 = 9; doubling every speed
		// multiplies that by 4, giving 36.
		Assert.Equal(36, box.TotalEnergy, 3);
		Assert.Equal(4, left.Speed, 6);
		box.ChangeParticleRadius(9);
		Assert.Equal(9, right.Size);
		box.SetNumBalls(1);
		Assert.Equal(1, box.NumActiveBalls);
		// With one active ball left, only ½ × 4² = 8 counts.
		Assert.Equal(8, box.TotalEnergy, 3);
		box.StopBalls();
		Assert.Equal(BounceBoxState.Paused, box.State);
		box.ClearBalls();
		Assert.Equal(BounceBoxState.Reset, box.State);
		Assert.Equal(0, box.NumBalls);
	}

	[Fact]
	public void GravityPullsDownAndTheBarrierTurnsBallsBack(){
		BounceBox box = new BounceBox();
		Ball falling = Place(box, NewBall(box), 100, 100, 0, 0);
		Ball moving = Place(box, NewBall(box), 401, 200, 5, 0);
		box.Gravity = true;
		box.HasBarrier = true;
		box.BarrierPos = 420;
		Tick(box, 10);
		// Starting at rest, gravity alone must build vy above 0.9 in ten ticks.
		Assert.True(falling.DirectionVector.Y > 0.9);
		Assert.True(falling.Pos.Y > 104);
		// Moving from x = 401 at speed 5, it reaches the barrier at 420 and is sent back.
		Assert.Equal(-5, moving.DirectionVector.X);
		Assert.True(moving.Pos.X < 410);
	}

	[Fact]
	public void PressureCountsWallHitsOfActiveBalls(){
		BounceBox box = new BounceBox();
		int hits = 0;
		box.OnWallHit += delegate{ hits++; };
		for(int i = 0; i < 20; i++)
			box.AddBall(NewBall(box));
		Tick(box, 300);
		Assert.True(hits > 0);
		Assert.True(box.Pressure > 0);
		box.SetNumBalls(0);
		// After every ball is deactivated, 400 ticks are enough for the pressure reading to fall
		// to zero.
		Tick(box, 400);
		Assert.Equal(0, box.Pressure);
		Assert.Throws<Exception>(() => box.PressureInterval = 0);
	}

	[Fact]
	public void AttractiveBallsDrawTogetherUnlessAttractionIsOff(){
		// Attraction is static and so shared by every box, so the finally block restores true even
		// when an assertion fails.
		try{
			foreach(bool on in new bool[]{true, false}){
				AttractiveBalls.Attraction = on;
				BounceBox box = new BounceBox();
				Ball a = Place(box, new AttractiveBalls(box), 100, 100, 0, 0);
				Ball b = Place(box, new AttractiveBalls(box), 200, 100, 0, 0);
				Tick(box, 20);
				Assert.Equal(on, a.Pos.X > 100);
				Assert.Equal(on, b.Pos.X < 200);
				Assert.Equal(100, a.Pos.Y, 3);
			}
		}finally{
			AttractiveBalls.Attraction = true;
		}
	}

	/// <summary>
	/// The balls start 15 apart on one line and close at 2 per tick, so they meet within the five
	/// ticks; the returned array keeps the order first, second.
	/// </summary>
	static ChemBall[] Meet(ChemBounceBox box, Chemical first, Chemical second){
		ChemBall a = (ChemBall)Place(box, new ChemBall(first, box, true), 100, 300, 1, 0);
		ChemBall b = (ChemBall)Place(box, new ChemBall(second, box, true), 115, 300, -1, 0);
		Tick(box, 5);
		return new ChemBall[]{a, b};
	}

	[Fact]
	public void SilverAndChlorideMakeSolidSilverChlorideThatSettles(){
		ChemBounceBox box = new ChemBounceBox();
		ChemBall[] balls = Meet(box, Chemical.Silver, Chemical.Chloride);
		ChemBall silver = balls[0], chloride = balls[1];
		Assert.Equal(Chemical.SilverChloride, silver.chemType);
		Assert.Equal(ChemState.Solid, silver.state);
		Assert.Equal(Color.Black, silver.color);
		Assert.False(silver.IsCollidable);
		// The reaction keeps the first ball as the product and deactivates the second.
		Assert.False(chloride.Active);
		Tick(box, 200);
		Assert.Equal(0, silver.Speed);
		// The settled ball's bottom edge (Pos.Y + Size) must sit within 2 of the floor.
		Assert.InRange(silver.Pos.Y + silver.Size, box.Height - 2, box.Height);
	}

	[Fact]
	public void SodiumAndChlorideDoNotReactAndUnknownChemicalsThrow(){
		ChemBounceBox box = new ChemBounceBox();
		ChemBall[] balls = Meet(box, Chemical.Sodium, Chemical.Chloride);
		ChemBall sodium = balls[0], chloride = balls[1];
		Assert.Equal(Chemical.Sodium, sodium.chemType);
		Assert.True(chloride.Active);
		// With no reaction, the collision turns the sodium ball around instead.
		Assert.True(sodium.DirectionVector.X < 0);
		Assert.Throws<Exception>(() => new ChemBall((Chemical)99, box, true));
	}

	[Fact]
	public void VectorArithmetic(){
		VectorD d = new VectorD(3, 4) + new VectorD(1, 2) - new VectorD(1, 2);
		Assert.Equal(5, d.Length);
		// d is (3,4), so (2d)·d = 2 × 25 = 50.
		Assert.Equal(50, (2 * d).Dot(d * 2 / 2));
		Assert.Equal(0.8, d.GetUnitVector().Y, 9);
		// Normalizing the zero vector must give length 0 rather than NaN.
		Assert.Equal(0, new VectorD(0, 0).GetUnitVector().Length);
		d.Length = 10;
		// Setting Length rescales along the same direction: (3,4) × 2 = (6,8).
		Assert.Equal(6, d.X, 9);
		Assert.Equal(8, d.Y, 9);
		// The X component of the cross product is 1 × 5 − 2 × 3 = −1.
		Assert.Equal(-1, new VectorD(0, 1, 2).CrossProduct(new VectorD(0, 3, 5)).X);

		VectorF f = new VectorF(3, 4) + new VectorF(1, 2) - new VectorF(1, 2);
		Assert.Equal(50, (2 * f).Dot(f));
		Assert.Equal(0.6f, f.GetUnitVector().X, 5);
		Assert.Equal(0, new VectorF(0, 0).GetUnitVector().Length);
		f.Length = 10;
		Assert.Equal(8, f.Y, 4);
		Assert.Equal(-1, new VectorF(0, 1, 2).CrossProduct(new VectorF(0, 3, 5)).X);
	}

	[Fact]
	public void ArrowReadsBackAndDraws(){
		Arrow arrow = new Arrow(new PointF(10, 10), 50, Math.PI / 6);
		Assert.Equal(50, arrow.Length, 9);
		Assert.Equal(30, arrow.AngleDegree, 9);
		arrow.AngleDegree = 0;
		// Now the arrow runs horizontally from (10,10) to (70,10).
		arrow.Length = 60;
		Assert.Equal(0, arrow.AngleRad, 9);
		Assert.Equal(60, arrow.Length, 9);
		Bitmap bitmap = new Bitmap(100, 40);
		using(Graphics g = Graphics.FromImage(bitmap))
			arrow.Draw(g);
		// (40,10) lies on the shaft and must be black; (40,30) is off it and keeps the new
		// bitmap's transparent alpha 0.
		Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(40, 10).ToArgb());
		Assert.Equal(0, bitmap.GetPixel(40, 30).A);
	}

	[Fact]
	public void BallRejectsZeroTemperatureAndNegativeIds(){
		Ball ball = NewBall(new BounceBox());
		Assert.Throws<Exception>(() => ball.ChangeTemp(0));
		Assert.Throws<Exception>(() => ball.IDNumber = -1);
	}
}
