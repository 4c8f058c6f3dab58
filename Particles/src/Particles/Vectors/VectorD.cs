namespace Particles.Vectors{
using System;

/// <summary>
/// Stores a double x, y and z (can be null) vector. All
/// methods specific to vectors are also in this class.
/// <seealso cref="VectorD"/>
/// </summary>
public class VectorD{
	/// <summary>
	/// Components are stored as i, j, k; X and Y expose i and j, while k is reached only through
	/// Length, Dot, CrossProduct and the operators.
	/// </summary>
	private double i, j, k;

	/// <summary>
	/// Constructor - takes three double values.
	/// </summary>
	public VectorD(double iComp, double jComp, double kComp){
		i = iComp;
		j = jComp;
		k = kComp;
	}//end constructor VectorD
	/// <summary>
	/// Constructor - takes two values, the k component is
	/// null.
	/// </summary>
	public VectorD(double iComp, double jComp){
		i = iComp;
		j = jComp;
		// With k at zero, Length and Dot give the plain two-dimensional results.
		k = 0.0;
	}//end constructor VectorD

	/// <summary>
	/// Returns and sets the length of the vector,
	/// </summary>
	public double Length{
		get{return Math.Sqrt(i*i + j*j + k*k);}
		// Scales the unit vector, so direction is kept: (3, 4) set to 10 becomes (6, 8). A zero
		// vector stays zero whatever value is set, and a negative value reverses the direction.
		set{VectorD unitVect = this.GetUnitVector();
			i = unitVect.i * value;
			j = unitVect.j * value;
			k = unitVect.k * value;}
	}//end Rho

	/// <summary>
	/// Returns the X component of the Vector.
	/// </summary>
	public double X{
		get{return i;}
		set{i = value;}
	}

	/// <summary>
	/// Returns the Y component of the Vector.
	/// </summary>
	public double Y{
		get{return j;}
		set{j = value;}
	}

	/// <summary>
	/// Overloading of the add '+' operator.
	/// </summary>
	public static VectorD operator +(VectorD lhs, VectorD rhs){
		// Both operands are left unchanged; a new vector is returned.
		return new VectorD(lhs.i+rhs.i, lhs.j+rhs.j, lhs.k+rhs.k);
	}//end operator +
			
	/// <summary>
	/// Overloading of the subtraction '-' operator.
	/// </summary>
	public static VectorD operator -(VectorD lhs, VectorD rhs){
		return new VectorD(lhs.i-rhs.i, lhs.j-rhs.j, lhs.k-rhs.k);
	}//end operator -

	/// <summary>
	/// Returns a VectorD object that represents the unit
	/// vector of this VectorD object.
	/// </summary>
	public VectorD GetUnitVector(){
		double mag = this.Length;
		// Exact zero check, so a zero vector yields a zero unit vector instead of dividing by zero
		// and getting NaN components.
		if(mag == 0) return new VectorD(0, 0, 0);
		return new VectorD(this.i/mag, this.j/mag, this.k/mag);
		}//end get Unit Vector

	/// <summary>
	/// Performs a dot product with this <see cref="VectorD"/>
	/// and the given vector <paramref name="rhsVector"/>.
	/// </summary>
	/// <returns>The dot product of the two vectors.</returns>
	public double Dot(VectorD rhsVector){
		return this.i*rhsVector.i + this.j*rhsVector.j + this.k*rhsVector.k;
	}//end dot

	/// <summary>
	/// Overloads the '*' operator for the types <see cref="double"/> and
	/// <see cref="VectorD"/>.
	/// </summary>
	/// <returns>The product of a scalar and a vector.</returns>
	public static VectorD operator *(double lhs, VectorD rhs){
		return new VectorD(lhs*rhs.i, lhs*rhs.j, lhs*rhs.k);
	}//end operator *
	/// <summary>
	/// Overloads the '*' operator for the types <see cref="double"/> and
	/// <see cref="VectorD"/>.
	/// </summary>
	/// <returns>The product of a scalar and a vector.</returns>
	public static VectorD operator *(VectorD lhs, double rhs){
		return new VectorD(lhs.i*rhs, lhs.j*rhs, lhs.k*rhs);
	}//end operator *

	/// <summary>
	/// Overloads the '/' operator for the types <see cref="double"/> and
	/// <see cref="VectorD"/>.
	/// </summary>
	/// <returns>The quotient of a scalar and a vector.</returns>
	public static VectorD operator /(VectorD lhs, double rhs){
		// Division by zero follows double arithmetic: no exception, and the components become
		// infinity or NaN.
		return new VectorD(lhs.i/rhs, lhs.j/rhs, lhs.k/rhs);
	}//end operator /


	/// <summary>
	/// Performs the cross product of this object and the <paramref name="rhs"/>.
	/// </summary>
	public VectorD CrossProduct(VectorD rhs){
		double iComp = j*rhs.k - k*rhs.j;
		// Same as k*rhs.i - i*rhs.k. Example: (0, 1, 2) x (0, 3, 5) has i = 1*5 - 2*3 = -1.
		double jComp = -i*rhs.k + rhs.i*k;
		double kComp = i*rhs.j - j*rhs.i;
		return new VectorD(iComp, jComp, kComp);
	}//end cross product

	public override string ToString()
	{
		// Prints as "3i + 4j + 0k", with numbers formatted in the current culture.
		return i + "i + " + j + "j + " + k + "k";
	}//end ToString
}
}
