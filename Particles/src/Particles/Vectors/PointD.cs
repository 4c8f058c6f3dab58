namespace Particles.Vectors{
/// <summary>
/// The point structure that should be used with the
/// <see cref="VectorD"/> object. Note that <see cref="PointD"/>
/// has a similar, but still different structure to the 
/// <see cref="System.Drawing.PointF"/> class. Also note that the
/// <see cref="PointD"/> is not a class - it is meant as
/// a struct for use by this library. The <see cref="System.Drawing.PointF"/>
/// class was used for its familiarity.
/// </summary>
public struct PointD{
	/// <summary>
	/// Value type with public fields. Its default value is (0, 0).
	/// </summary>
	public double X, Y;
}//end struct PointD
}
