namespace Particles{
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using Particles.Vectors;

/// <summary>
/// A <see cref="BounceBox"/> control that is used to
/// display balls that fall due to gravity and bounce obstacles.
/// </summary>
public class BounceBox : PictureBox{
	/// <summary>
	/// A delegate to handle any event that requires a wall to
	/// be hit by a ball.
	/// </summary>
	public delegate void WallHit(object sender, WallHitEventArgs e);
	/// <summary>
	/// Called whenever a wall has been hit.
	/// </summary>
	public event WallHit OnWallHit;
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// For balls that are falling due to gravity.
	/// </summary>
	private bool gravity = false;
	public bool Gravity{
		get{return gravity;}
		set{gravity = value;}
	}//end Gravity

	/// <summary>
	/// Balls are only appended. Each list index equals the ball's IDNumber, and SetNumBalls relies
	/// on this order.
	/// </summary>
	private ArrayList ballList;	//A list of all the balls
	private Timer timer;	//The timer object
	private Random random;	//The random number seed
	/// <summary>
	/// pressure accumulates wall-hit contributions over numPressureVal ticks. previousPressure
	/// holds their per-tick average.
	/// </summary>
	private float pressure = 0.0f;
	private int numPressureVal;
	private int pressureInterval = 200;
	private float previousPressure = 0.0f;
	/// <summary>
	/// BarrierPos is an x coordinate in pixels. The barrier spans 10 pixels either side of it.
	/// </summary>
	public bool HasBarrier = false;
	public int BarrierPos;
	private bool boundary = false;

	/// <summary>
	/// Returns the state of the control.
	/// </summary>
	private BounceBoxState state;
	public BounceBoxState State{
		get{ return state;}
	}

	/// <summary>
	/// Returns the number of active balls in the control.
	/// </summary>
	public int NumActiveBalls{
		get{
			int num = 0;
			foreach(Ball b in ballList){
				if(b.Active){
					num++;
				}//end if
			}//end foreach
			return num;
		}//end get
	}//end NumActiveBalls

	/// <summary>
	/// Returns the number of balls in the control.
	/// </summary>
	public int NumBalls{
		get{
			return ballList.Count;
		}//end get
	}//end NumBalls

	/// <summary>
	/// Returns the array of balls.
	/// </summary>
	public ArrayList BallList{
		get{return ballList;}
	}//end BallList

	/// <summary>
	/// Returns the present pressure in the control.
	/// </summary>
	public float Pressure{
		get{return previousPressure;}
	}//end Pressure

	/// <summary>
	/// Gets/Sets the pressure interval. Once this number of events 
	/// has passed, the pressure will be refreshed recounted.
	/// This should be set to a value greater than 0. A value of
	/// 1 means that the pressure in the container will be recorded
	/// everytime a collision occurs.
	/// </summary>
	public int PressureInterval{
		get{return pressureInterval;}
		// Values below 1 throw, which keeps the reset condition in timer_Tick reachable.
		set{if(value < 1)
				throw new Exception("Invalid value for pressure "
				+ "interval. Must be greater than 0");
			pressureInterval = value;}
	}//end PressureInterval

	/// <summary>
	/// Gets the total energy of the container based 
	/// on the mass of the balls and their velocity. Since
	/// this includes the speed of the balls, the temperature
	/// can be calculated based on this number.
	/// </summary>
	public float TotalEnergy{
		// Each active ball adds 0.5 * speed squared. A speed of 4 adds 8.
		get{
			double result = 0.0;
			foreach(Ball b in ballList){
				if(b.Active)
					result += 0.5 * b.Speed * b.Speed;
			}//end foreach
			return (float)result;
		}//end get
	}//end TotalEnergy

	/// <summary>
	/// Sets and Gets whether there is a boundary present around
	/// the control.
	/// </summary>
	public bool HasBoundary{
		get{return boundary;}
		set{boundary = value;}
	}//end Boundary get/set

	/// <summary>
	/// Adds the given ball to the collection of balls.
	/// </summary>
	/// <param name="newBall">The <see cref="Ball"/> to add.</param>
	public void AddBall(Ball newBall){
		// ArrayList.Add returns the new index, which becomes the ID. After ClearBalls, IDs restart
		// at 0.
		int uniqueID = BallList.Add(newBall);
		// Next(-10, 10) gives -10..9, and multiplying by NextDouble keeps each component in (-10,
		// 10). A component can be zero.
		newBall.DirectionVector = new VectorD(random.Next(-10, 10)*random.NextDouble(), random.Next(-10, 10)*random.NextDouble());
		// Overwrites any position the caller set. Anywhere in [0, Width) x [0, Height) is
		// possible, and the wall check pushes edge balls inward.
		newBall.Pos = new PointF((float)random.NextDouble()*Width, (float)random.NextDouble()*Height);
		newBall.IDNumber = uniqueID;
		// Wall hits raised by the ball add its speed to the pressure total.
		newBall.OnHitWall += new Ball.HitWall(newBall_OnHitWall);
	}

	/// <summary>
	/// Activates the timer.
	/// </summary>
	public void StartBalls(){
		timer.Enabled = true;
		state = BounceBoxState.Running;
	}

	/// <summary>
	/// Stops the timer.
	/// </summary>
	public void StopBalls(){
		timer.Enabled = false;
		state = BounceBoxState.Paused;
	}

	/// <summary>
	/// Clears the array of balls.
	/// </summary>
	public void ClearBalls(){
		ballList.Clear();
		state = BounceBoxState.Reset;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public BounceBox(){
		InitializeComponent();
		this.BorderStyle = BorderStyle.FixedSingle;
		this.BackColor = Color.White;
		this.boundary = true;
		ballList = new ArrayList();
		timer = new Timer();
		timer.Enabled = false;
		timer.Tick += new EventHandler(timer_Tick);
		// A 20 ms tick moves every ball by one DirectionVector step.
		timer.Interval = 20;
		random = new Random();
		numPressureVal = 0;
		pressureInterval = 200;
		// The control listens to its own event, so every active wall hit feeds the pressure total.
		this.OnWallHit += new WallHit(BounceBox_OnWallHit);
	}//end constructor

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing ){
		if( disposing ){
			if(components != null)
				components.Dispose();
		}
		base.Dispose( disposing );
	}//end dispose

	private void InitializeComponent(){
		this.Name = "BounceBox";
		this.Size = new System.Drawing.Size(600, 360);
	}//end InitialiseComponent

	protected override void OnPaint(PaintEventArgs e){
		base.OnPaint (e);

		//draw barrier
		if(HasBarrier){
			Pen p = new Pen(Color.Black);
			p.Width = 20.0f;
			// The pen is 20 wide, which matches the 10 pixels either side of BarrierPos tested in
			// CheckBarrierCollision.
			e.Graphics.DrawLine(p, BarrierPos, 0, BarrierPos, Height);
			p.Dispose();
		}//end if

		//iterate through all the balls and draw them
		foreach(Ball ball in BallList){
			ball.Draw(e.Graphics);
		}//end foreach		
	}//end OnPaint event

	/// <summary>
	/// A method to check for collision to the boundary
	/// </summary>
	protected virtual void CheckWallCollision(Ball ball){
			// The test uses the position after the next step, so the ball turns back before
			// crossing the edge.
			if(ball.Pos.X + ball.Size + ball.DirectionVector.X > Width
				|| ball.Pos.X - ball.Size + ball.DirectionVector.X < 0)
			{
				// This compiles only because VectorD is a reference type. The ball's own vector is
				// flipped in place.
				ball.DirectionVector.X *= -1;
				if(ball.Active == true && OnWallHit != null){
					OnWallHit(this, new WallHitEventArgs(ball));
				}
				//check to see if the ball should be slightly shifted due
				//to pixel rounding so it doesnt get stuck on the wall
				if(ball.Pos.X + ball.Size + ball.DirectionVector.X > Width)
					ball.Pos = new PointF(Width - ball.Size - 1, ball.Pos.Y);
				else if(ball.Pos.X - ball.Size + ball.DirectionVector.X < 0)
					ball.Pos = new PointF(ball.Size + 1, ball.Pos.Y);
			}//end if
			if(ball.Pos.Y + ball.Size + ball.DirectionVector.Y > Height
				|| ball.Pos.Y - ball.Size + ball.DirectionVector.Y < 0)
			{
				ball.DirectionVector.Y *= -1;
				if(ball.Active == true && OnWallHit != null){
					OnWallHit(this, new WallHitEventArgs(ball));
				}
				//check to see if the ball should be slightly shifted due
				//to pixel rounding so it doesnt get stuck on the wall
				if(ball.Pos.Y + ball.Size + ball.DirectionVector.Y > Height)
					ball.Pos = new PointF(ball.Pos.X, Height - ball.Size - 1);
				else if(ball.Pos.Y - ball.Size + ball.DirectionVector.Y < 0)
					ball.Pos = new PointF(ball.Pos.X, ball.Size + 1);
			}//end if	
	}//end WallCollision

	/// <summary>
	/// A method to check for collision with the barrier.
	/// </summary>
	private void CheckBarrierCollision(Ball ball){
		// Only balls approaching from outside the band are reflected. A ball already inside the
		// band is not pushed out.
		if(ball.Pos.X <  BarrierPos - 10){
			if(ball.Pos.X + ball.DirectionVector.X > BarrierPos - 10){
				ball.DirectionVector.X *= -1;
			}
		}
		if(ball.Pos.X >  BarrierPos + 10){
			if(ball.Pos.X + ball.DirectionVector.X < BarrierPos + 10){
				ball.DirectionVector.X *= -1;
			}
		}


	}

	/// <summary>
	/// A private method that will determine if the given ball is
	/// colliding with any other ball in the container.
	/// </summary>
	private void CheckBallCollisions(Ball ball, int index){	if(ball.IsCollidable && ball.Active){
		//Check the collisions of this ball against all the balls
		//in the control
		for(int i = index+1; i < ballList.Count; i++){
			Ball otherBall = (Ball)ballList[i];
			if(otherBall.Active && otherBall.IsCollidable && ball.DetectCollision(otherBall)){
				ball.ResolveCollision(otherBall);
				
			}//end if
		}//end for
		}
	}//end CheckCollision

	/// <summary>
	/// An event that is called when the <see cref="Timer"/> object
	/// has expired. This will handle the collision checking and
	/// updating the position of the balls.
	/// </summary>
	private void timer_Tick (object sender, EventArgs e){
		numPressureVal++;
		//iterate over all the balls and check for any collisions
		//then update its position.
		for(int i = 0; i < ballList.Count; i++){
			Ball ball = (Ball)ballList[i];
			
			// Order per ball: other balls, then walls, then barrier, then gravity, then move. Wall
			// checks see velocities already changed by collisions.
			CheckBallCollisions(ball, i);

			//if this container has a boundary, check now for a wall
			//collision.
			if(HasBoundary)
				CheckWallCollision(ball);
			//if the container has a barrier, check now for a barrier
			//collision.
			if(HasBarrier)
				CheckBarrierCollision(ball);
			
			//if the gravity is on, add a bit of downward velocity to the ball
			if(this.Gravity)
				ball.DirectionVector = ball.DirectionVector 
					+ new VectorD(0.0, 0.1);

			//update the position of the ball
			ball.UpdatePosition();			
		}//end for
		
		// Refresh paints immediately, before the pressure bookkeeping.
		this.Refresh();
		// numPressureVal is at least 1 here, so there is no division by zero. For example, 5000
		// accumulated over 50 ticks gives 100.
		previousPressure = pressure/numPressureVal;
		// The reset comes after the average, so Pressure keeps reporting the last full window.
		if(numPressureVal >= pressureInterval){
			pressure = 0.0f;
			numPressureVal = 0;
			}
	}//end timer_Tick

	/// <summary>
	/// Sets the number of balls in the array that are active,
	/// the rest will be set to inactive.
	/// </summary>
	public void SetNumBalls(int num){
		//This method is used to change the number of balls shown on 
		//screen.
		for(int i = 0; i < num; i++){
			((Ball)ballList[i]).Active = true;
		}//end for
		for(int j = num; j < ballList.Count; j++){
			((Ball)ballList[j]).Active = false;
		}//end for
	}//end SetNumBalls

	private void newBall_OnHitWall(object ball, EventArgs e){
		pressure += (float)((Ball) ball).Speed;
	}//end newBallOnHitWall

	/// <summary>
	/// This method change the temperature of all the balls
	/// in the array.
	/// </summary>
	/// <param name="multiplier">The multiplier to increase or
	/// decreate the temperature by. Note the this is a multiplier
	/// to the current temperature. Passing 1.0 in will return
	/// the ball to its original temperature.</param>
	public void ChangeTemp(float multiplier){
		foreach(Ball ball in ballList){
			ball.ChangeTemp(multiplier);
		}
	}//end ChagneTemp
	/// <summary>
	/// No range check is made. Every ball, active or not, gets the same radius.
	/// </summary>
	public void ChangeParticleRadius(int radius){
		foreach(Ball ball in ballList){
			ball.Size = radius;
		}
	}

	private void BounceBox_OnWallHit(object ball, WallHitEventArgs e){
		// Wall hits count ten times the ball's speed, so a speed of 3 adds 30.
		pressure += 10* (float)e.BallHit.Speed;
	}//end BounceBox_OnWallHit
}//end class BounceBox


/// <summary>
/// This class is used to pass information about which 
/// ball hit the wall.
/// </summary>
public class WallHitEventArgs:EventArgs{
	private Ball ball;
	public WallHitEventArgs(Ball ballHit){
		ball = ballHit;
	}
	public Ball BallHit{
		get{ return ball;}
	}
}//end class WallHitEventArgs
}//end namespace
