namespace Particles{
using System;
using System.Drawing;

using Particles.Vectors;

/// <summary>
/// A specialised ball that has gravity. Two attractive balls will
/// try an move towards each other.
/// </summary>
public class AttractiveBalls : Ball{
	public bool sun = false;
	public static float coeff = 10.0f;
	static int inhibitor = 30;
	
	public static int Inhibitor{
		get{return inhibitor;}
		// Values below 1, including negatives, clamp to 0, so the attraction cut-off can never
		// shrink below the balls' combined sizes.
		set{if(value > 0)
			inhibitor = value;
		else inhibitor = 0;}
	}//end Inhibitor
	public static bool elastic = true;
	public static bool Attraction = true;

	public AttractiveBalls(BounceBox bbBox){
		Random rand = new Random();
		this.Size = 4;
		this.color = Color.Green;
		this.Pos = new PointF(rand.Next(bbBox.Width), rand.Next(bbBox.Height));
		container = bbBox;
		Active = true;
		Mass = 1.0;
	}
	public override void UpdatePosition(){
		if(Attraction){
			VectorD sumOfForces = new VectorD(0, 0);
			foreach(Ball ball in container.BallList){
				// Exact type match, so subclasses of AttractiveBalls neither pull nor get pulled.
				// Comparing IDNumber skips this ball itself.
				if(ball.GetType() == Type.GetType("Particles.AttractiveBalls")
					&& ball.IDNumber != this.IDNumber){
					VectorD thisPos = new VectorD(-this.Pos.X, -this.Pos.Y);
					VectorD otherPos = new VectorD(ball.Pos.X, ball.Pos.Y);
					VectorD dist = thisPos + otherPos;
					double radiusDist = dist.Length;
					// There is no pull inside combined sizes plus inhibitor, which keeps the
					// inverse-square force from blowing up near zero distance.
					if(radiusDist > this .Size + ball.Size + inhibitor){
						// For example, coeff 10, both masses 1 and a distance of 50 give a force
						// of 10/2500 = 0.004 along the unit vector.
						VectorD force = coeff * this.Mass * ball.Mass / (radiusDist*radiusDist) * dist.GetUnitVector();
						// The partner gets the opposite change here, and it will do the same again
						// when its own update runs.
						ball.DirectionVector = ball.DirectionVector - force/ball.Mass;
						sumOfForces = sumOfForces + force/this.Mass;
					}//end if
				}//end if
			}//end foreach
			this.DirectionVector = this.DirectionVector + sumOfForces;
		}
		base.UpdatePosition();

	}//end UpdatePosition

	public override void ResolveCollision(Ball ball)
	{
		base.ResolveCollision (ball);
		
		if(!elastic){
			// Each inelastic collision keeps 96% of both balls' velocity.
			this.DirectionVector = 0.96*this.DirectionVector;
			ball.DirectionVector = 0.96*ball.DirectionVector;
		}//end if
	}//end ResolveCollision
}//end Class AttractiveBalls
}//end namespace
