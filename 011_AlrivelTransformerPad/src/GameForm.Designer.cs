using System.Windows.Forms;
namespace Alrivel.TransformerPad
{
    partial class GameForm
    {
        /// <summary>
        /// 변수를 초기화합니다. 
        /// </summary>

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameForm));
            this.pongGame = new Alrivel.Jade.Pebbles.Object.PongGameControl();
            this.startLabel = new System.Windows.Forms.Label();
            this.closeLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // startLabel
            // 
            this.startLabel.AutoSize = true;
            this.startLabel.BackColor = System.Drawing.Color.Black;
            this.startLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.startLabel.ForeColor = System.Drawing.Color.Lime;
            this.startLabel.Location = new System.Drawing.Point(12, 9);
            this.startLabel.Name = "startLabel";
            this.startLabel.Size = new System.Drawing.Size(62, 25);
            this.startLabel.TabIndex = 1;
            this.startLabel.Text = "Start";
            this.startLabel.Click += new System.EventHandler(this.startLabel_Click);
            // 
            // closeLabel
            // 
            this.closeLabel.AutoSize = true;
            this.closeLabel.BackColor = System.Drawing.Color.Black;
            this.closeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeLabel.ForeColor = System.Drawing.Color.Lime;
            this.closeLabel.Location = new System.Drawing.Point(466, 9);
            this.closeLabel.Name = "closeLabel";
            this.closeLabel.Size = new System.Drawing.Size(27, 25);
            this.closeLabel.TabIndex = 1;
            this.closeLabel.Text = "X";
            this.closeLabel.Click += new System.EventHandler(this.closeLabel_Click);
            // 
            // pongGame
            // 
            this.pongGame.AILevel = 20;
            this.pongGame.BackColor = System.Drawing.Color.Black;
            this.pongGame.BallStartSpeed = 3.5F;
            this.pongGame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pongGame.Hits = 0;
            this.pongGame.Location = new System.Drawing.Point(0, 0);
            this.pongGame.Name = "pongGame";
            this.pongGame.Size = new System.Drawing.Size(502, 301);
            this.pongGame.TabIndex = 0;
            this.pongGame.GameStarted += new System.EventHandler<System.EventArgs>(this.pongGame_GameStarted);
            this.pongGame.GameFinished += new System.EventHandler<System.EventArgs>(this.pongGame_GameFinished);
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.BackColor = System.Drawing.Color.Black;
            this.infoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoLabel.ForeColor = System.Drawing.Color.Lime;
            this.infoLabel.Location = new System.Drawing.Point(347, 276);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(143, 16);
            this.infoLabel.TabIndex = 1;
            this.infoLabel.Text = "OK, let\'s play Pong!";
            this.infoLabel.Click += new System.EventHandler(this.startLabel_Click);
            // 
            // GameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 301);
            this.Controls.Add(this.closeLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.startLabel);
            this.Controls.Add(this.pongGame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GameForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GameForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Jade.Pebbles.Object.PongGameControl pongGame;

        private System.Windows.Forms.Label startLabel;
        private System.Windows.Forms.Label closeLabel;
        private System.Windows.Forms.Label infoLabel;
    }
}
