namespace WindowsFormsApplication1 {
    partial class Form1 {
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
            this.viewport = new System.Windows.Forms.Panel();
            this.sidePanel = new System.Windows.Forms.FlowLayoutPanel();
            this.brickList = new System.Windows.Forms.ListBox();
            this.colourBox = new System.Windows.Forms.ComboBox();
            this.xLabel = new System.Windows.Forms.Label();
            this.numX = new System.Windows.Forms.NumericUpDown();
            this.yLabel = new System.Windows.Forms.Label();
            this.numY = new System.Windows.Forms.NumericUpDown();
            this.zLabel = new System.Windows.Forms.Label();
            this.numZ = new System.Windows.Forms.NumericUpDown();
            this.addButton = new System.Windows.Forms.Button();
            this.sidePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numZ)).BeginInit();
            this.SuspendLayout();
            // 
            // viewport
            // 
            this.viewport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewport.Location = new System.Drawing.Point(0, 0);
            this.viewport.Name = "viewport";
            this.viewport.Size = new System.Drawing.Size(800, 600);
            this.viewport.TabIndex = 0;
            // 
            // sidePanel
            // 
            this.sidePanel.Controls.AddRange(new System.Windows.Forms.Control[] { this.brickList, this.colourBox, this.xLabel, this.numX, this.yLabel, this.numY, this.zLabel, this.numZ, this.addButton });
            this.sidePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.sidePanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.sidePanel.Name = "sidePanel";
            this.sidePanel.Size = new System.Drawing.Size(200, 600);
            this.sidePanel.TabIndex = 1;
            // 
            // brickList
            // 
            this.brickList.Name = "brickList";
            this.brickList.Size = new System.Drawing.Size(190, 300);
            this.brickList.TabIndex = 0;
            this.brickList.SelectedIndexChanged += new System.EventHandler(this.brickList_SelectedIndexChanged);
            // 
            // colourBox
            // 
            this.colourBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colourBox.Items.AddRange(new object[] { "WHITE", "RED", "YELLOW", "BLUE", "GREEN" });
            this.colourBox.Name = "colourBox";
            this.colourBox.TabIndex = 1;
            this.colourBox.SelectedIndexChanged += new System.EventHandler(this.brick_Changed);
            // 
            // xLabel, yLabel, zLabel
            // 
            this.xLabel.Name = "xLabel";
            this.xLabel.Text = "X";
            this.yLabel.Name = "yLabel";
            this.yLabel.Text = "Y";
            this.zLabel.Name = "zLabel";
            this.zLabel.Text = "Z";
            // 
            // numX, numY, numZ
            // 
            foreach (System.Windows.Forms.NumericUpDown number in new[] { this.numX, this.numY, this.numZ }) {
                number.Minimum = -10000;
                number.Maximum = 10000;
                number.ValueChanged += new System.EventHandler(this.brick_Changed);
            }
            this.numX.Name = "numX";
            this.numX.TabIndex = 2;
            this.numY.Name = "numY";
            this.numY.TabIndex = 3;
            this.numZ.Name = "numZ";
            this.numZ.TabIndex = 4;
            // 
            // addButton
            // 
            this.addButton.Name = "addButton";
            this.addButton.TabIndex = 5;
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.viewport);
            this.Controls.Add(this.sidePanel);
            this.Name = "Form1";
            this.Text = "Power-up bricks";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.sidePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numZ)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel viewport;
        private System.Windows.Forms.FlowLayoutPanel sidePanel;
        internal System.Windows.Forms.ListBox brickList;
        internal System.Windows.Forms.ComboBox colourBox;
        private System.Windows.Forms.Label xLabel;
        internal System.Windows.Forms.NumericUpDown numX;
        private System.Windows.Forms.Label yLabel;
        internal System.Windows.Forms.NumericUpDown numY;
        private System.Windows.Forms.Label zLabel;
        internal System.Windows.Forms.NumericUpDown numZ;
        internal System.Windows.Forms.Button addButton;
    }
}
