/*
 * Drives the Gas Laws form directly instead of through the event loop. Private fields and event
 * handlers are reached by reflection, and the tests check that the labels and the shared BounceBox
 * follow P = nRT/V. Each test builds and shows its own Form1, and Dispose closes it. A control
 * change is made in two steps: set the TrackBar value, then call its Scroll handler, because
 * setting Value in code does not raise Scroll. Pressure is read by running the read timer's
 * handler once and parsing the label.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Bouncing_Particles;
using Particles;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Reaches the private handlers and controls that the program wires up.
/// </summary>
static class Private{
	/// <summary>
	/// Only non-public instance members match, so public or static names make GetField or GetMethod
	/// return null and the call fails.
	/// </summary>
	const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;
	public static T Get<T>(object o, string name){
		return (T)o.GetType().GetField(name, Flags).GetValue(o);
	}
	/// <summary>
	/// Handlers are called with the target object as sender and EventArgs.Empty, matching the usual
	/// (object, EventArgs) signature.
	/// </summary>
	public static void Call(Type t, object o, string name){
		t.GetMethod(name, Flags).Invoke(o, new object[]{o, EventArgs.Empty});
	}
}

public class GasLawsTests : IDisposable{
	Form1 form = new Form1();
	BounceBox box;

	public GasLawsTests(){
		form.Show();
		box = Private.Get<BounceBox>(form, "bbBalls");
	}
	public void Dispose(){ form.Close(); }

	T Control<T>(string name){ return Private.Get<T>(form, name); }
	void Handle(string name){ Private.Call(typeof(Form1), form, name); }
	string Text(string name){ return Control<Control>(name).Text; }
	/// <summary>
	/// The label must read exactly "Pressure: &lt;number&gt; kPa", so the second space-separated
	/// word is the value.
	/// </summary>
	float ShownPressure(){
		Handle("tmrPressureRead_Tick");
		string text = Text("lblPressure");
		Assert.StartsWith("Pressure: ", text);
		Assert.EndsWith(" kPa", text);
		return float.Parse(text.Split(' ')[1]);
	}
	void Slide(string trackBar, int value){
		Control<TrackBar>(trackBar).Value = value;
		Handle(trackBar + "_Scroll");
	}

	[Fact]
	public void StartsWithTwoHundredParticlesAndTheirPressure(){
		Assert.Equal("Gas Laws", form.Text);
		Assert.Equal(BounceBoxState.Running, box.State);
		Assert.Equal(200, box.NumActiveBalls);
		// 200 particles show as 20 moles; at the default 293 K this gives 20 × 8.314 × 293 /
		// Volume.
		Assert.Equal(20 * 8.314 * 293 / form.Volume, ShownPressure(), 2);
		Assert.Equal("Volume: " + form.Volume + " L", Text("lblVolumeSize"));
	}

	[Fact]
	public void TemperatureScalesSpeedsAndPressure(){
		Ball ball = (Ball)box.BallList[0];
		double speed = ball.Speed;
		Slide("tbTemperature", 400);
		Assert.Equal("Temperature: 400K", Text("lblTemp"));
		// The expected speed factor after the slide is 2.9 / 500 × 400.1 ≈ 2.3206 times the
		// earlier speed.
		Assert.Equal(speed * (2.9f / 500 * 400.1f), ball.Speed, 4);
		Assert.Equal(20 * 8.314 * 400 / form.Volume, ShownPressure(), 2);
	}

	[Fact]
	public void NumMolesSetsActiveParticlesAndPressure(){
		Slide("tbBallNum", 50);
		Assert.Equal(50, box.NumActiveBalls);
		// The label shows 5 for 50 active particles, the same ten-to-one ratio as 200 particles
		// for 20 moles.
		Assert.Equal("5", Text("lblNumParticles"));
		Assert.Equal(5 * 8.314 * 293 / form.Volume, ShownPressure(), 2);
	}

	[Fact]
	public void RadiusSliderResizesEveryParticle(){
		Slide("tbSize", 12);
		Assert.Equal("12", Text("lblSize"));
		foreach(Ball ball in box.BallList)
			Assert.Equal(12, ball.Size);
	}

	[Fact]
	public void WidthAndHeightSlidersResizeTheBox(){
		TrackBar height = Control<TrackBar>("tbBoxHeight");
		Slide("tbBoxWidth", 300);
		// The height slider is inverted: a value of Maximum + Minimum − 200 must yield a box
		// height of 200, and 300 × 200 / 1000 gives the 60 L volume.
		Slide("tbBoxHeight", height.Maximum - 200 + height.Minimum);
		Assert.Equal(300, box.Width);
		Assert.Equal(200, box.Height);
		Assert.Equal(60, form.Volume);
		Assert.Equal("Volume: 60 L", Text("lblVolumeSize"));
		Slide("tbBoxWidth", 10);
		Slide("tbBoxHeight", height.Maximum);
		Assert.Equal(0.1f, form.Volume);
		// With 0.1 L, 20 × 8.314 × 293 / 0.1 ≈ 487200.
		Assert.InRange(form.CalcPressureValue, 487000, 487500);
	}

	[Fact]
	public void FreezePressureResizesTheBoxUntilTheDesiredPressure(){
		Control<TextBox>("txtPressure").Text = "300";
		Handle("btnFreezePressure_Click");
		Assert.Equal("Freeze Volume", Text("btnFreezePressure"));
		// Capped at 1000 ticks, so a box that never reaches 300 fails the range check instead of
		// hanging.
		for(int tick = 0; tick < 1000 && form.CalcPressureValue < 300; tick++)
			Handle("tmrRealPressRead_Tick");
		Assert.InRange(form.CalcPressureValue, 300, 305);

		// A second click toggles back; after that a new target pressure must leave the width
		// unchanged.
		Handle("btnFreezePressure_Click");
		Assert.Equal("Freeze Pressure", Text("btnFreezePressure"));
		int width = box.Width;
		Control<TextBox>("txtPressure").Text = "1000";
		Handle("tmrRealPressRead_Tick");
		Assert.Equal(width, box.Width);
	}
}
