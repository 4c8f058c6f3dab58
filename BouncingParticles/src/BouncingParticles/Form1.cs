/*
 * A gas-law demo: a box of bouncing balls whose width, height, ball count, ball radius and
 * temperature are set by trackbars, while a label shows pressure from PV = nRT. The constructor
 * builds and fills the box after the designer controls exist. Load then starts the balls and both
 * timers and fits the width and height trackbars to the box. The slow timer refreshes the pressure
 * label. The fast timer, while pressure is frozen, grows or shrinks the box one pixel per tick
 * toward the desired pressure and moves the trackbars to match.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Particles;

namespace Bouncing_Particles
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private const int INIT_NUM_BALLS = 200;
		private const int NUM_BALLS = 200;
		private const int INIT_BALL_SIZE = 6;
		private const int ORIG_TOP_POS = 70;
		private const int MIN_BOX_SIZE = 10;

		#region Computed Properties
		public float Volume {
			get {
				// Box area in pixels divided by 1000, so a 500 x 100 box gives 50 L.
				return (bbBalls.Width * bbBalls.Height)/1000f;
			}
		}
		public float numMoles {
			get {
				// Ten trackbar steps per mole, so the constructor's value of 200 shows 20 moles.
				return (float)tbBallNum.Value/10;
			}
		}
		public float CalcPressureValue {
			get {
				// With R = 8.314: 20 moles at 293 K in 50 L gives 20 * 8.314 * 293 / 50 ≈ 974.4
				// kPa.
				return ((numMoles * 8.314f) * tbTemperature.Value)/Volume;
			}
		}
		#endregion

		#region Class Variables
		private int numPressCount = 0;
		private int pressureTotal = 0;
		/// <summary>
		/// Set and cleared only by btnFreezePressure_Click; while true, tmrRealPressRead_Tick
		/// resizes the box.
		/// </summary>
		private bool pressureFreeze = false;
		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#region Control Declarations
		private System.Windows.Forms.Label lblPressure;
		private System.Windows.Forms.Timer tmrPressureRead;
		private System.Windows.Forms.TrackBar tbTemperature;
		private System.Windows.Forms.TrackBar tbBallNum;
		private Particles.BounceBox bbBalls;
		private System.Windows.Forms.Label Label5;
		private System.Windows.Forms.Label lblNumParticles;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblSize;
		private System.Windows.Forms.TrackBar tbSize;
		private System.Windows.Forms.TrackBar tbBoxWidth;
		private System.Windows.Forms.TrackBar tbBoxHeight;
		private System.Windows.Forms.TextBox txtPressure;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnFreezePressure;
		private System.Windows.Forms.Timer tmrRealPressRead;
		private System.Windows.Forms.Label lblVolumeSize;
		private System.Windows.Forms.Label lblTemp;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		#endregion
		#region Constructor
		public Form1() {
			// Must run first, because the lines below read tmrPressureRead and change tbBallNum.
			InitializeComponent();
			//
			// Add our BounceBox control
			//
			bbBalls = new BounceBox();
			this.bbBalls.Location = new System.Drawing.Point(ORIG_TOP_POS, ORIG_TOP_POS);
			this.bbBalls.PressureInterval = tmrPressureRead.Interval;
			// Every width or height change, whether from a trackbar or the freeze timer, refreshes
			// the volume label through this handler.
			this.bbBalls.Resize += new EventHandler(this.bbBalls_Resize);
			this.bbBalls.BarrierPos = this.bbBalls.Width/2;
			Controls.Add(this.bbBalls);

			// Replaces the designer's maximum of 100 so the trackbar spans all 200 balls created
			// below.
			this.tbBallNum.Maximum = NUM_BALLS;
			this.tbBallNum.Value = NUM_BALLS;
			this.lblNumParticles.Text = this.numMoles.ToString();
			Random rnd = new Random();
			PointF p_new_ball_coors = new PointF();
			for (int ball_idx=0; ball_idx<NUM_BALLS; ball_idx++)
			{
				// Positions keep a MIN_BOX_SIZE margin from each edge; Next excludes its upper
				// bound.
				p_new_ball_coors.X = rnd.Next(MIN_BOX_SIZE, this.bbBalls.Width-MIN_BOX_SIZE); 
				p_new_ball_coors.Y = rnd.Next(MIN_BOX_SIZE, this.bbBalls.Height-MIN_BOX_SIZE); 

				// INIT_NUM_BALLS equals NUM_BALLS, so every ball takes the green branch unless
				// INIT_NUM_BALLS is lowered.
				if (ball_idx<INIT_NUM_BALLS)
					this.bbBalls.AddBall(new Ball(INIT_BALL_SIZE, Color.Green,
						p_new_ball_coors, this.bbBalls, true, 1.0));
				else
					this.bbBalls.AddBall(new Ball(INIT_BALL_SIZE, Color.Black,
						p_new_ball_coors, this.bbBalls, false, 1.0));
			}
		}
		
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.lblPressure = new System.Windows.Forms.Label();
			this.tmrPressureRead = new System.Windows.Forms.Timer(this.components);
			this.tbTemperature = new System.Windows.Forms.TrackBar();
			this.lblTemp = new System.Windows.Forms.Label();
			this.tbBallNum = new System.Windows.Forms.TrackBar();
			this.Label5 = new System.Windows.Forms.Label();
			this.lblNumParticles = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbSize = new System.Windows.Forms.TrackBar();
			this.lblSize = new System.Windows.Forms.Label();
			this.tbBoxWidth = new System.Windows.Forms.TrackBar();
			this.tbBoxHeight = new System.Windows.Forms.TrackBar();
			this.txtPressure = new System.Windows.Forms.TextBox();
			this.btnFreezePressure = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.tmrRealPressRead = new System.Windows.Forms.Timer(this.components);
			this.lblVolumeSize = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.tbTemperature)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBallNum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBoxWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBoxHeight)).BeginInit();
			this.SuspendLayout();
			// 
			// lblPressure
			// 
			this.lblPressure.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPressure.Location = new System.Drawing.Point(24, 16);
			this.lblPressure.Name = "lblPressure";
			this.lblPressure.Size = new System.Drawing.Size(392, 23);
			this.lblPressure.TabIndex = 0;
			this.lblPressure.Text = "Pressure:";
			// 
			// tmrPressureRead
			// 
			this.tmrPressureRead.Tick += new System.EventHandler(this.tmrPressureRead_Tick);
			// 
			// tbTemperature
			// 
			this.tbTemperature.Location = new System.Drawing.Point(688, 48);
			this.tbTemperature.Maximum = 500;
			this.tbTemperature.Minimum = 1;
			this.tbTemperature.Name = "tbTemperature";
			this.tbTemperature.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.tbTemperature.Size = new System.Drawing.Size(45, 232);
			this.tbTemperature.TabIndex = 1;
			this.tbTemperature.TickFrequency = 20;
			this.tbTemperature.Value = 293;
			this.tbTemperature.Scroll += new System.EventHandler(this.tbTemperature_Scroll);
			// 
			// lblTemp
			// 
			this.lblTemp.Location = new System.Drawing.Point(608, 32);
			this.lblTemp.Name = "lblTemp";
			this.lblTemp.Size = new System.Drawing.Size(104, 23);
			this.lblTemp.TabIndex = 2;
			this.lblTemp.Text = "Temperature";
			// 
			// tbBallNum
			// 
			this.tbBallNum.Location = new System.Drawing.Point(200, 440);
			this.tbBallNum.Maximum = 100;
			this.tbBallNum.Name = "tbBallNum";
			this.tbBallNum.Size = new System.Drawing.Size(304, 45);
			this.tbBallNum.TabIndex = 3;
			this.tbBallNum.TickFrequency = 5;
			this.tbBallNum.Value = 100;
			this.tbBallNum.Scroll += new System.EventHandler(this.tbBallNum_Scroll);
			// 
			// Label5
			// 
			this.Label5.Location = new System.Drawing.Point(512, 440);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(80, 23);
			this.Label5.TabIndex = 4;
			this.Label5.Text = "Num Moles:";
			// 
			// lblNumParticles
			// 
			this.lblNumParticles.Location = new System.Drawing.Point(588, 440);
			this.lblNumParticles.Name = "lblNumParticles";
			this.lblNumParticles.Size = new System.Drawing.Size(32, 23);
			this.lblNumParticles.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(656, 456);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 23);
			this.label3.TabIndex = 10;
			this.label3.Text = "Particle Radius (pixels)";
			// 
			// tbSize
			// 
			this.tbSize.Location = new System.Drawing.Point(656, 488);
			this.tbSize.Maximum = 20;
			this.tbSize.Minimum = 1;
			this.tbSize.Name = "tbSize";
			this.tbSize.Size = new System.Drawing.Size(64, 45);
			this.tbSize.TabIndex = 11;
			this.tbSize.TickFrequency = 5;
			this.tbSize.Value = 5;
			this.tbSize.Scroll += new System.EventHandler(this.tbSize_Scroll);
			// 
			// lblSize
			// 
			this.lblSize.Location = new System.Drawing.Point(736, 488);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(32, 23);
			this.lblSize.TabIndex = 12;
			// 
			// tbBoxWidth
			// 
			this.tbBoxWidth.Location = new System.Drawing.Point(200, 488);
			this.tbBoxWidth.Maximum = 500;
			this.tbBoxWidth.Name = "tbBoxWidth";
			this.tbBoxWidth.Size = new System.Drawing.Size(304, 45);
			this.tbBoxWidth.TabIndex = 13;
			this.tbBoxWidth.TickFrequency = 100;
			this.tbBoxWidth.Scroll += new System.EventHandler(this.tbBoxWidth_Scroll);
			// 
			// tbBoxHeight
			// 
			this.tbBoxHeight.Location = new System.Drawing.Point(744, 56);
			this.tbBoxHeight.Maximum = 100;
			this.tbBoxHeight.Name = "tbBoxHeight";
			this.tbBoxHeight.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.tbBoxHeight.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.tbBoxHeight.Size = new System.Drawing.Size(45, 224);
			this.tbBoxHeight.TabIndex = 14;
			this.tbBoxHeight.TickFrequency = 50;
			this.tbBoxHeight.Value = 100;
			this.tbBoxHeight.Scroll += new System.EventHandler(this.tbBoxHeight_Scroll);
			// 
			// txtPressure
			// 
			this.txtPressure.Location = new System.Drawing.Point(872, 80);
			this.txtPressure.Name = "txtPressure";
			this.txtPressure.Size = new System.Drawing.Size(40, 20);
			this.txtPressure.TabIndex = 15;
			this.txtPressure.Text = "";
			// 
			// btnFreezePressure
			// 
			this.btnFreezePressure.Location = new System.Drawing.Point(856, 120);
			this.btnFreezePressure.Name = "btnFreezePressure";
			this.btnFreezePressure.Size = new System.Drawing.Size(104, 23);
			this.btnFreezePressure.TabIndex = 16;
			this.btnFreezePressure.Text = "Freeze pressure";
			this.btnFreezePressure.Click += new System.EventHandler(this.btnFreezePressure_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(840, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 18;
			this.label4.Text = "Desired Pressure";
			// 
			// tmrRealPressRead
			// 
			this.tmrRealPressRead.Interval = 20;
			this.tmrRealPressRead.Tick += new System.EventHandler(this.tmrRealPressRead_Tick);
			// 
			// lblVolumeSize
			// 
			this.lblVolumeSize.Location = new System.Drawing.Point(832, 184);
			this.lblVolumeSize.Name = "lblVolumeSize";
			this.lblVolumeSize.Size = new System.Drawing.Size(120, 23);
			this.lblVolumeSize.TabIndex = 19;
			this.lblVolumeSize.Text = "Volume: ";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(512, 488);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 23);
			this.label1.TabIndex = 20;
			this.label1.Text = "Width";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(744, 280);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 23);
			this.label2.TabIndex = 21;
			this.label2.Text = "Height";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(992, 542);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblVolumeSize);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnFreezePressure);
			this.Controls.Add(this.txtPressure);
			this.Controls.Add(this.tbBoxHeight);
			this.Controls.Add(this.tbBoxWidth);
			this.Controls.Add(this.lblSize);
			this.Controls.Add(this.tbSize);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblNumParticles);
			this.Controls.Add(this.Label5);
			this.Controls.Add(this.tbBallNum);
			this.Controls.Add(this.lblTemp);
			this.Controls.Add(this.tbTemperature);
			this.Controls.Add(this.lblPressure);
			this.Name = "Form1";
			this.Text = "Gas Laws";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.tbTemperature)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBallNum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBoxWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBoxHeight)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			this.bbBalls.StartBalls();
			this.tmrPressureRead.Enabled = true;

			lblSize.Text = INIT_BALL_SIZE.ToString();
			tbSize.Value = INIT_BALL_SIZE;
			// The box's starting height becomes the height trackbar's maximum, so neither the
			// slider nor the freeze timer can grow the box past it.
			this.tbBoxHeight.Maximum = bbBalls.Height;
			this.tbBoxHeight.Minimum = MIN_BOX_SIZE;
			// The height slider is inverted: value = Max - Height + Min, so a full-height box of
			// 300 with Min 10 puts the slider at 10.
			this.tbBoxHeight.Value = this.tbBoxHeight.Maximum - this.bbBalls.Height + this.tbBoxHeight.Minimum;
			this.tbBoxWidth.Maximum = bbBalls.Width;
			this.tbBoxWidth.Minimum = MIN_BOX_SIZE;
			this.tbBoxWidth.Value = bbBalls.Width;
			this.tmrRealPressRead.Enabled = true;
			this.lblTemp.Text = "Temperature: " + this.tbTemperature.Value + "K";
			this.lblVolumeSize.Text = "Volume: " + this.Volume + " L";
		}

		private void tmrPressureRead_Tick(object sender, System.EventArgs e)
		{
			this.lblPressure.Text = "Pressure: " + this.CalcPressureValue + " kPa";
		}

		private void tbTemperature_Scroll(object sender, System.EventArgs e)
		{
			float offset = 0.1f;
			float endPoint = 3;
			// Maps 1..500 K linearly: c = 2.9 / 500 = 0.0058, so 293 K passes about 1.70 to
			// ChangeTemp and 500 K about 2.9.
			float c = (endPoint-offset)/this.tbTemperature.Maximum;
			this.bbBalls.ChangeTemp(c * (this.tbTemperature.Value + offset));
			this.lblTemp.Text = "Temperature: " + this.tbTemperature.Value + "K";
		}

		private void tbBallNum_Scroll(object sender, System.EventArgs e)
		{
			this.bbBalls.SetNumBalls(this.tbBallNum.Value);
			this.lblNumParticles.Text = this.numMoles.ToString();
		}

		private void tbSize_Scroll(object sender, System.EventArgs e)
		{
			int i = tbSize.Value;
			lblSize.Text = i.ToString();
			bbBalls.ChangeParticleRadius(i);
		}

		private void tbBoxWidth_Scroll(object sender, System.EventArgs e)
		{
			this.bbBalls.Width = this.tbBoxWidth.Value;
		}

		private void tbBoxHeight_Scroll(object sender, System.EventArgs e)
		{
			// Inverse of the Load mapping: with Max 300 and Min 10, value 10 gives height 300 and
			// value 300 gives height 10.
			this.bbBalls.Height = this.tbBoxHeight.Maximum - this.tbBoxHeight.Value + this.tbBoxHeight.Minimum;
		}

		private void btnFreezePressure_Click(object sender, System.EventArgs e)
		{
			if (this.pressureFreeze) {
				this.pressureFreeze = false;
				this.btnFreezePressure.Text = "Freeze Pressure";
				return;
			}
			try {
				// A parse failure and a value below 1 both reach the catch, which shows the
				// message and leaves freezing off.
				double desired = Double.Parse(this.txtPressure.Text);
				if (desired < 1) {
					throw new Exception();
				}
			} catch {
				MessageBox.Show("You must have a valid value for Desired Pressure.");
				return;
			}
			this.pressureFreeze = true;
			this.btnFreezePressure.Text = "Freeze Volume";
		}

		private void tmrRealPressRead_Tick(object sender, System.EventArgs e)
		{
			if (this.pressureFreeze) {
				double desired;
				// The text is reparsed on every tick; if it stops parsing, ticks are skipped but
				// freezing stays on.
				if (!Double.TryParse(this.txtPressure.Text, out desired)) {
					return;
				}
				// Low pressure shrinks each side by one pixel and high pressure grows it, each
				// within the trackbar limits; equal pressure leaves the box unchanged.
				if (this.CalcPressureValue < desired) {
					if (this.bbBalls.Width > this.tbBoxWidth.Minimum) {
						this.bbBalls.Width--;
					}
					if (this.bbBalls.Height > this.tbBoxHeight.Minimum) {
						this.bbBalls.Height--;
					}
				} else if (this.CalcPressureValue > desired) {
					if (this.bbBalls.Height < this.tbBoxHeight.Maximum) {
						this.bbBalls.Height++;
					}
					if (this.bbBalls.Width < this.tbBoxWidth.Maximum) {
						this.bbBalls.Width++;
					}

				}
				// Box sizes stay within the trackbar limits above, so these assignments stay in
				// range.
				this.tbBoxHeight.Value = this.tbBoxHeight.Maximum - this.bbBalls.Height + this.tbBoxHeight.Minimum;
				this.tbBoxWidth.Value =this.bbBalls.Width;
			}
		}

		private void bbBalls_Resize(object sender, EventArgs e)
		{
			this.lblVolumeSize.Text = "Volume: " + this.Volume + " L";
		}
	}
}
