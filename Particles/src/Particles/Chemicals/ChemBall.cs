namespace Particles.Chemicals{
using System;
using System.Drawing;
using Particles.Vectors;
/// <summary>
/// A special type of <see cref="Ball"/> that has types of 
/// chemicals.
/// </summary>
public class ChemBall: Ball{
	/// <summary>
	/// Contains the type of chemical this ball is.
	/// </summary>
	public Chemical chemType;

	/// <summary>
	/// Contains the current state of the <see cref="Chemical"/>.
	/// </summary>
	public ChemState state;

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="chem">The type of chemical that this ball is.</param>
	/// <param name="bounceBox">The <see cref="BounceBox"/> that
	/// is containing this ball.</param>
	/// <param name="visibility">Whether the ball is visible or not.</param>
	public ChemBall(Chemical chem, BounceBox bounceBox, bool visibility){
		container = bounceBox;
		Size = 5;
		Active = visibility;
		Mass = 1.0;
		// Colour and mass come from the chemical. Any value not listed below throws.
		chemType = chem;
		state = ChemState.Aqueous;
		
		//Chloride is toxic green
		//Nitrate is blue
		//Silver is red
		//Sodium is magenta 
		//Silver-Chloride is black		
		if(chem == Chemical.Chloride){
			color = Color.Green;
			Mass = 35.45;
		}else if(chem == Chemical.Nitrate){
			color = Color.Blue;
			Mass = 62.0;
		}else if(chem == Chemical.Silver){
			color = Color.Red;
			Mass = 107.86;
		}else if(chem == Chemical.Sodium){
			color = Color.Magenta;
			Mass = 23.0;
		}else if(chem == Chemical.SilverChloride){
			// The solid product does not collide and keeps mass 1.0 from above, unlike the 143.31
			// it gets on reaction.
			color = Color.Black;
			IsCollidable = false;
			state = ChemState.Solid;		
		}else throw new Exception("Invalid Chemical.");
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="sizeOfBall">The size of the ball to be drawn.</param>
	/// <param name="colorOfBall">The color of the ball to be drawn.</param>
	/// <param name="startPosition">The initial position of the
	/// center of the ball.</param>
	/// <param name="box">The container that this ball will live in.</param>
	/// <param name="visibility">Whether the ball should be visible or not.</param>
	/// <param name="massOfBall">The mass of this ball.</param>
	/// <param name="chem">The type of chemical this ball is. See 
	/// the <see cref="Chemical"/>.</param>
	public ChemBall(int sizeOfBall, Color colorOfBall, PointF startPosition
		, BounceBox box, bool visibility, double massOfBall, Chemical chem):base(sizeOfBall, colorOfBall,
		startPosition, box, visibility, massOfBall){
		// Here the caller supplies size, colour and mass, and only state follows from chem.
		chemType = chem;
		if(chem == Chemical.SilverChloride)
			state = ChemState.Solid;
		else
			state = ChemState.Aqueous;
	}//end constructor

	/// <summary>
	/// Overrides collision between two balls. If the ball is the same type of 
	/// ball and the correct <see cref="Chemical"/> types.
	/// </summary>
	/// <param name="ball">The ball to check for collisions.</param>
	public override void ResolveCollision(Ball ball)
	{
		// The normal bounce runs first, so the reaction below overrides the resulting velocity.
		base.ResolveCollision(ball);

		//check to see if the balls are of the same type
		if(ball.GetType() == this.GetType()){
			ChemBall chemBall = (ChemBall)ball;
			//check the chemical types
			if((chemBall.chemType == Chemical.Silver && chemType == Chemical.Chloride)
				|| (chemBall.chemType == Chemical.Chloride && chemType == Chemical.Silver)){
				// This ball becomes the product and the partner is deactivated. Its mass is 143.31
				// = 107.86 + 35.45.
				chemType = Chemical.SilverChloride;
				IsCollidable = false;
				color = Color.Black;
				// Positive Y points toward the floor, so the product sinks.
				DirectionVector = new VectorD(0, 0.5, 0);
				Mass = 143.31;
				chemBall.Active = false;
				state = ChemState.Solid;
			}//end if
		}//end if
	}//end ResolveCollision
}//end class ChemBall
}//end namespace
