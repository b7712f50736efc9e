namespace HLSLBluePlanet {
	partial class Viewport {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.picViewport = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picViewport)).BeginInit();
			this.SuspendLayout();
			// 
			// picViewport
			// 
			this.picViewport.BackColor = System.Drawing.Color.Black;
			this.picViewport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picViewport.Location = new System.Drawing.Point(0, 0);
			this.picViewport.Name = "picViewport";
			this.picViewport.Size = new System.Drawing.Size(800, 600);
			this.picViewport.TabIndex = 0;
			this.picViewport.TabStop = false;
			// 
			// Viewport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.picViewport);
			this.Name = "Viewport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "HLSL Blue Planet";
			((System.ComponentModel.ISupportInitialize)(this.picViewport)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		public System.Windows.Forms.PictureBox picViewport;
	}
}
