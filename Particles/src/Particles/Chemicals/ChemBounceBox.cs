namespace Particles.Chemicals{
using System;
using Particles.Vectors;

/// <summary>
/// A special BounceBox object designed for chemical balls.
/// </summary>
public class ChemBounceBox: BounceBox{
	public ChemBounceBox():base(){}
	/// <summary>
	/// A method to override the collision detection with
	/// the floor and solid objects like solid silver-chloride
	/// balls.
	/// </summary>
	protected override void CheckWallCollision(Ball ball)
	{
		//check to see if the ball hit the floor
		//if so, see if the ball is of type Chemical and 
		// if so, see if the chm has reacted to form
		// a solid.
		if(ball.Pos.Y + ball.Size + ball.DirectionVector.Y > this.Height
			&& ball.GetType() == Type.GetType("Particles.Chemicals.ChemBall")){
			ChemBall chemBall = (ChemBall)ball;
			if(chemBall.state == ChemState.Solid)
				ball.DirectionVector = new VectorD(0, 0, 0);
		}//enf if
		base.CheckWallCollision (ball);
	}//end override
}//end class ChemBounceBox
}//end namespace
