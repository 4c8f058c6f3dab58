namespace Particles.Vectors{
using System;
using System.Windows.Forms;

/// <summary>
/// Stores a float x, y and z (can be null) vector. All
/// methods specific to vectors are also in this class.
/// <seealso cref="VectorD"/>
/// </summary>
public class VectorF{
	private float i, j, k;

	/// <summary>
	/// Constructor - takes three float values.
	/// <seealso cref="VectorD"/>
	/// </summary>
	public VectorF(float iComp, float jComp, float kComp){
		i = iComp;
		j = jComp;
		k = kComp;
	}

	/// <summary>
	/// Constructor - takes two values, the k component is
	/// null.
	/// </summary>
	public VectorF(float iComp, float jComp){
		i = iComp;
		j = jComp;
		// Two-argument vectors lie in the xy plane, so Length is the two-dimensional length.
		k = 0.0f;
	}
	
	/// <summary>
	/// Returns and sets the length of the vector,
	/// </summary>
	public float Length{
		// The squares are summed in float, so very large components overflow to infinity before
		// the root; Math.Sqrt works in double and the result is cast back to float.
		get{return (float)Math.Sqrt(i*i + j*j + k*k);}
		// As in VectorD: a zero vector stays zero, and a negative value reverses the direction.
		set{VectorF unitVect = this.GetUnitVector();
			i = unitVect.i * value;
			j = unitVect.j * value;
			k = unitVect.k * value;}
	}//end Rho
	
	/// <summary>
	/// Returns the X component of the Vector.
	/// </summary>
	public float X{
		get{return i;}
		set{i = value;}
	}

	/// <summary>
	/// Returns the Y component of the Vector.
	/// </summary>
	public float Y{
		get{return j;}
		set{j = value;}
	}


	/// <summary>
	/// Overloading of the add '+' operator.
	/// </summary>
	public static VectorF operator +(VectorF lhs, VectorF rhs){
		return new VectorF(lhs.i+rhs.i, lhs.j+rhs.j, lhs.k+rhs.k);
	}
			
	/// <summary>
	/// Overloading of the subtraction '-' operator.
	/// </summary>
	public static VectorF operator -(VectorF lhs, VectorF rhs){
		return new VectorF(lhs.i-rhs.i, lhs.j-rhs.j, lhs.k-rhs.k);
	}

	/// <summary>
	/// Returns a VectorF object that represents the unit
	/// vector of this VectorF object.
	/// </summary>
	public VectorF GetUnitVector(){
		float mag = this.Length;
		// Exact zero check avoids dividing by zero; a zero vector returns a zero vector.
		if(mag == 0) return new VectorF(0, 0, 0);
		return new VectorF(this.i/mag, this.j/mag, this.k/mag);
	}

	/// <summary>
	/// Performs a dot product with this <see cref="VectorF"/>
	/// and the given vector <paramref name="rhsVector"/>.
	/// </summary>
	/// <returns>The dot product of the two vectors.</returns>
	public float Dot(VectorF rhsVector){
		return this.i*rhsVector.i + this.j*rhsVector.j + this.k*rhsVector.k;
	}//end dot

	/// <summary>
	/// Overloads the '*' operator for the types <see cref="float"/> and
	/// <see cref="VectorF"/>.
	/// </summary>
	/// <returns>The product of a scalar and a vector.</returns>
	public static VectorF operator *(float lhs, VectorF rhs){
		return new VectorF(lhs*rhs.i, lhs*rhs.j, lhs*rhs.k);
	}//end operator *
	
	/// <summary>
	/// Performs the cross product of this object and the <paramref name="rhs"/>.
	/// </summary>
	public VectorF CrossProduct(VectorF rhs){
		float iComp = j*rhs.k - k*rhs.j;
		// Same as k*rhs.i - i*rhs.k, matching VectorD.CrossProduct.
		float jComp = -i*rhs.k + rhs.i*k;
		float kComp = i*rhs.j - j*rhs.i;
		return new VectorF(iComp, jComp, kComp);
	}//end cross product
}//end VectorF class
}//end namespace
