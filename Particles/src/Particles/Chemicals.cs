namespace Particles.Chemicals{
	/// <summary>
	/// SilverChloride is the solid product that forms when Silver and Chloride meet in ChemBall.
	/// </summary>
	public enum Chemical{
		Silver,
		Sodium,
		Chloride,
		Nitrate,
		SilverChloride
	}//end enum Chemical
	public enum ChemState{
		Solid,
		Aqueous
	}//end enum ChemState
}
