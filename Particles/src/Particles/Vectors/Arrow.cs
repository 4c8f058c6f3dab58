namespace Particles.Vectors{
using System;
using System.Drawing;

/// <summary>
/// An object that will allow the drawing 
/// of arrows on the screen.
/// </summary>
public class Arrow{
	PointF startPos;	//beginning position of the arrow
	VectorD vector;	//x and y values to represent vector as an arrow
	Color color;	//color of the arrow
	float width;	//width of the arrow line
	
	/// <summary>
	/// Gets or Sets the color of the vector.
	/// </summary>
	public Color Color{
		get{return color;}
		set{color = value;}
	}

	/// <summary>
	/// Gets or sets the length of the vector.
	/// </summary>
	public double Length{
		get{return vector.Length;}
		set{vector.Length = value;}
	}

	/// <summary>
	/// Get the width of the vector
	/// </summary>
	public float Width{
		get{return width;}
		set{width = value;}
	}

	/// <summary>
	/// Gets or sets the angle of the vector in radians.
	/// </summary>
	public double AngleRad{
		// Atan2 returns a value in -π..π and gives 0 for a zero-length vector.
		get{return Math.Atan2(vector.Y, vector.X);}
		set{
			// Keeps the current length and changes only the direction. A zero-length arrow stays
			// zero.
			double magnitude = vector.Length;
			vector.X = magnitude * Math.Cos(value);
			vector.Y = magnitude * Math.Sin(value);
		}
	}

	/// <summary>
	/// Gets or sets the angle of the vector in degrees.
	/// </summary>
	public double AngleDegree{
		// For example, 90 degrees is π/2 radians.
		get{return AngleRad * 180.0 / Math.PI;}
		set{AngleRad = value * Math.PI / 180.0;}
	}

	/// <summary>
	/// Gets or sets the starting point of the arrow.
	/// </summary>
	public PointF StartPos{
		get{return startPos;}
		set{startPos = value;}
	}

	/// <summary>
	/// Constructor - creates a new instance of an arrow 
	/// from the given information.
	/// </summary>
	/// <param name="start">The beginning position of the arrow.</param>
	/// <param name="length">The length of the arrow.</param>
	/// <param name="angleInRadians">The angle of the arrow in radians.</param>
	public Arrow(PointF start, double length, double angleInRadians){
		startPos = start;
		double x = length* Math.Cos(angleInRadians);
		double y = length* Math.Sin(angleInRadians);
		this.vector = new VectorD(x, y);
		color = Color.Black;
		width = 1.0f;
	}

	/// <summary>
	/// Constructor - creates a new instance of an arrow from the given
	/// information.
	/// </summary>
	/// <param name="start">The specified location on the graph where the 
	/// arrow should start.
	/// </param>
	/// <param name="vectDirection">The vector that the arrow should represent.</param>
	public Arrow(PointF start, VectorD vectDirection){
		vector = vectDirection;
		startPos = start;
		color = Color.Black;
		width = 1.0f;
	}
		
	/// <summary>
	/// Draws the vector as an arrow.
	/// </summary>
	/// <param name="g">The <see cref="Graphics"/> object to draw on.</param>
	public void Draw(Graphics g){
		double currentAngle = Math.Atan2(vector.Y, vector.X);
		// The head barbs sit 25 degrees off the shaft and are 20% of its length, so a 50-long
		// arrow gets 10-long barbs.
		double offset = 25.0/180.0*Math.PI;
		double vectLength = vector.Length;
		double offsetLength = 0.2 * Length;

		// Each barb point is the tip minus offsetLength along the shaft angle plus or minus
		// offset, written out with angle-sum identities.
		double iCoord1 = vectLength * Math.Cos(currentAngle)
			- offsetLength * Math.Cos(currentAngle)*Math.Cos(offset)
			+ offsetLength * Math.Sin(currentAngle)*Math.Sin(offset);
		double jCoord1 = vectLength * Math.Sin(currentAngle)
			- offsetLength * Math.Sin(currentAngle)*Math.Cos(offset)
			- offsetLength * Math.Sin(offset)*Math.Cos(currentAngle);
		double iCoord2 = vectLength * Math.Cos(currentAngle)
				- offsetLength * Math.Cos(currentAngle)*Math.Cos(offset)
				- offsetLength * Math.Sin(currentAngle)*Math.Sin(offset);

		double jCoord2 = vectLength * Math.Sin(currentAngle)
				- offsetLength * Math.Sin(currentAngle)*Math.Cos(offset)
				+ offsetLength * Math.Sin(offset)*Math.Cos(currentAngle);
		
		PointF p0 = startPos;
		// Offsets are truncated to whole units, so short arrows can lose up to 1 in each axis.
		PointF p1 = new PointF(startPos.X + (int)vector.X, startPos.Y + (int)vector.Y);
		PointF p2 = new PointF(p1.X, p1.Y);
		PointF p3 = new PointF(startPos.X + (int)iCoord1, startPos.Y + (int)jCoord1);
		PointF p4 = new PointF(startPos.X + (int)iCoord2, startPos.Y + (int)jCoord2);
		Brush b = new SolidBrush(color);
		Pen pen = new Pen(b, width);

		g.DrawLine(pen, p0, p1);

		PointF[] points;
		// The head triangle is the tip plus the two barb points.
		points = new PointF[3]{p2, p3, p4};
		// The pen is only used for the shaft. The head is filled with the brush.
		pen.Dispose();
		g.FillPolygon(b, points);
	}//end Draw method
}//end Arrow class
}//end namespace
