namespace Particles{
using System;
using System.Windows.Forms;
using System.Drawing;

using Particles.Vectors;
using Particles.Chemicals;
/// <summary>
/// A ball that can be added to a <see cref="BounceBox"/> control.
/// </summary>
public partial class Ball{
	/// <summary>
	/// A delegate for handling any event that requires the ball to
	/// hit a wall.
	/// </summary>
	public delegate void HitWall(object ball, EventArgs e);
	
	/// <summary>
	/// An event that is fired when the ball hits a wall.
	/// </summary>
	public event HitWall OnHitWall;

	/// <summary>
	/// Negative values throw. The constructors write -1 straight to the field to mean no ID has
	/// been assigned yet.
	/// </summary>
	public int IDNumber{
		get{return idNumber;}
		set{if(value >= 0){
			idNumber = value;
			}
			else
				throw new Exception("Invalid IDNumber.");
		}//end set
	}//end IDNumber
	
	/// <summary>
	/// typical attributes of the class
	/// </summary>
	public Color color;
	private int idNumber;
	private PointF position;	//position of the ball
	private int radius;	//radius of the ball
	protected BounceBox container;	//container to live in
	private VectorD directionVector;	//direction that the ball will travel
	private bool active;	//whether the ball is active or not
	private double mass;
	/// <summary>
	/// The factor currently applied to directionVector. ChangeTemp divides it out before applying a
	/// new one.
	/// </summary>
	private float tempMultiplier;
	public bool IsCollidable;
		
	/// <summary>
	/// Gets/Sets the color of the ball.
	/// </summary>
	public Color BallColor{
		get{return color;}
		set{color = value;}
	}
	/// <summary>
	/// Gets/Sets the current position of the ball.
	/// </summary>
	public PointF Pos{
		get{return position;}
		set{position = value;}
	}
	/// <summary>
	/// Gets/Sets the radius of the ball.
	/// </summary>
	public int Size{
		get{return radius;}
		set{radius = value;}
	}
	/// <summary>
	/// Gets/Sets the current direction that the ball is heading in.
	/// </summary>
	public VectorD DirectionVector{
		get {return directionVector;}
		set{directionVector = value;}
	}
	///<summary>
	/// Returns the current speed of the ball
	/// </summary>
	public double Speed{
		get{return directionVector.Length;}
	}
	/// <summary>
	/// Gets/Sets whether the ball is active or not.
	/// </summary>
	public bool Active{
		get{return active;}
		set{active = value;}
	}
	/// <summary>
	/// Gets/Sets the mass of the ball.
	/// </summary>
	public double Mass{
		get{return mass;}
		set{mass = value;}
	}

	/// <summary>
	/// Constructor - for subclasses that set the rest themselves.
	/// </summary>
	public Ball(){
		// Leaves container null, radius 0 and the ball inactive, so subclasses must set these.
		directionVector = new VectorD(0, 0);
		IsCollidable = true;
		tempMultiplier = 1.0f;
		idNumber = -1;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="sizeOfBall">The size of the ball to be drawn.</param>
	/// <param name="colorOfBall">The color of the ball to be drawn.</param>
	/// <param name="startPosition">The position where the center of the 
	/// ball will start.</param>
	/// <param name="box">The container this ball lives in.</param>
	/// <param name="visibility">This ball's visibility.</param>
	/// <param name="massOfBall">The mass of this ball.</param>
	public Ball(int sizeOfBall, Color colorOfBall, PointF startPosition
		, BounceBox box, bool visibility, double massOfBall ){
		radius = sizeOfBall;
		color = colorOfBall;
		position = startPosition;
		container = box;
		directionVector = new VectorD(0, 0);
		// Inactive balls are neither drawn nor collided, and they raise no wall events.
		active = visibility;
		mass = massOfBall;
		IsCollidable = true;
		tempMultiplier = 1.0f;
		idNumber = -1;
	}

	/// <summary>
	/// Draws the ball as a circle.
	/// </summary>
	/// <param name="g">A <see cref="Graphics"/> object.</param>
	public  void Draw(Graphics g){
		if(active){		
			//setup a few things
			PointF center = new PointF(position.X - radius, position.Y - radius);
			RectangleF ellipse = new RectangleF(center, 
				new SizeF(2*radius, 2*radius));
			Brush myBrush = new SolidBrush(color);

			//do the drawing
			g.FillEllipse(myBrush, ellipse);
			myBrush.Dispose();
		}
	}//end Draw

	/// <summary>
	/// Updates the position of the ball based on its current
	/// direction vector.
	/// </summary>
	public virtual void UpdatePosition(){		
		position.X += (float)DirectionVector.X;
		position.Y += (float)DirectionVector.Y;
	}//end UpdatePosition

	/// <summary>
	/// A private method that checks to see if the ball is 
	/// hitting the container. If it is, the balls direction
	/// vector is updated. Also checks for the centre of 
	/// the ball colliding with the container.
	/// </summary>
	private void ContainerCollisionCheck(){
		//collision check for the x components
		if(position.X + radius >= container.Width
			|| position.X - radius <= 0)
		{
			// Reflect first, then clamp the centre one pixel inside the wall so the next step
			// cannot leave the ball stuck outside.
			directionVector.X *= -1;
			if(position.X + radius + DirectionVector.X > container.Width)
				position.X = container.Width - radius - 1;
			else if(position.X - radius + DirectionVector.X < 0.0)
				position.X = radius + 1;

			// The event fires once per axis, so a corner hit fires twice.
			if(OnHitWall != null && active){
				OnHitWall(this, new EventArgs());
			}
		}

		//collision check for the y components
		if(position.Y + radius >= container.Height
			|| position.Y - radius <= 0)
		{
			directionVector.Y *= -1;
			if(position.Y + radius + DirectionVector.Y > container.Height)
				position.Y = container.Height - radius - 1;
			else if(position.Y - radius + DirectionVector.Y < 0.0)
				position.Y = radius + 1;

			if(OnHitWall != null && active){
				OnHitWall(this, new EventArgs());
			}
		}
	}//end ContainerCollisionCheck

	/// <summary>
	/// This method detects whether this ball and another ball
	/// have collided.
	/// </summary>
	/// <param name="ball">The other ball to check.</param>
	public bool DetectCollision(Ball ball){
		if(active && ball.Active){
			// Uses this ball's position after its next step against the other ball's current
			// position.
			float iComponent = (position.X + (float)directionVector.X) - ball.position.X;
			float jComponent = (position.Y + (float)directionVector.Y) - ball.position.Y;

			// Squared distances are compared, so no square root is needed for the test.
			if(iComponent*iComponent + jComponent*jComponent
				< (radius+ball.radius)*(radius+ball.radius)){
				//determine if the balls are overlapping
				//compare the distance between the two balls
				//to their combined radii
				double x, y;
				x = position.X - ball.position.X;
				y = position.Y - ball.position.Y;
				VectorD dist = new VectorD(x, y);
				// Only this ball is pushed out along the line between centres, by the overlap
				// amount.
				if(dist.Length < this.Size + ball.Size){
					double overlappingDistance = this.Size + ball.Size
						- dist.Length;
					VectorD move = 
						overlappingDistance * dist.GetUnitVector();
					position.X += (float)move.X;
					position.Y += (float)move.Y;
				}
				// Returns true on a predicted overlap even when the balls do not overlap yet.
				return true;
			}
		}return false;
	}//end DetectCollision

	/// <summary>
	/// This method resolves the collision between two balls if they have
	/// been determined to have collided.
	/// </summary>
	/// <param name="ball">The ball that this has collided with.</param>
	public virtual void ResolveCollision(Ball ball){
		/* From: http://archive.gamedev.net/archive/reference/articles/article2071.html
		 */
		VectorD pBefore = mass*directionVector + ball.mass*ball.directionVector;
		// Splits each velocity into a part along the line of centres (a1, a2) and a tangential
		// part (a1p, a2p).
		VectorD line = new VectorD(ball.position.X - position.X, ball.position.Y - position.Y);
 		VectorD l = line.GetUnitVector();
		VectorD a1 = l.Dot(directionVector) * l;
		VectorD a1p = directionVector - a1;

		VectorD a2 = l.Dot(ball.directionVector) * l;
		VectorD a2p = ball.directionVector - a2;

		// One-dimensional elastic exchange of the normal parts. With equal masses agNorm = a2 and
		// bgNorm = a1, so they swap. Tangential parts are kept.
		VectorD agNorm = (mass*a1 + ball.mass*a2 - ball.mass*(a1 - a2))/(mass + ball.mass);
		VectorD bgNorm = (mass*a1 + ball.mass*a2 - mass*(a2 - a1))/(mass + ball.mass);

		VectorD agTangent = a1p;
		VectorD bgTangent = a2p;
		
		directionVector = agNorm + agTangent;
		ball.directionVector = bgNorm + bgTangent;
		VectorD pAfter = mass*directionVector + ball.mass*ball.directionVector;
		VectorD dP = pAfter - pBefore;
		// Any momentum change left over from rounding is taken off this ball's velocity only.
		DirectionVector = directionVector -dP/Math.Sqrt(mass*mass + ball.mass*ball.mass);
	}//end ResolveCollision

	/// <summary>
	/// This method changes the temperature of the ball.
	/// </summary>
	/// <param name="multiplier">The multiplier to increase or
	/// decreate the temperature by. Note the this is a multiplier
	/// to the current temperature. Passing 1.0 in will return
	/// the ball to its original temperature.</param>
	public void ChangeTemp(float multiplier){
		// Only exact zero is rejected, because it would be used as a divisor on the next call.
		if(multiplier == 0.0f)
			throw new Exception("Temperature multiplier must be "
				+ "above zero.");
		// Dividing by the old multiplier makes multipliers absolute, not cumulative. Calling with
		// 2 and then 3 leaves the velocity at 3 times the base, not 6.
		directionVector = directionVector / tempMultiplier;
		directionVector = multiplier * directionVector;
		tempMultiplier = multiplier;
	}//end ChangeTemp

}//end Ball class
}//end namespace
