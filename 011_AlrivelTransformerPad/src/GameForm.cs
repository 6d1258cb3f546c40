/*
 * Hosts a borderless Pong game: clicking the Start or info label starts a new game, the X label
 * stops the game and closes the form, and the game's start and finish events hide or reveal the
 * labels.
 */
using System;
using System.Windows.Forms;
using Alrivel.Jade.Pebbles.Object;

namespace Alrivel.TransformerPad
{
    public partial class GameForm : Form
    {
        public GameForm()
        {
            InitializeComponent();
        }

        private void closeLabel_Click(object sender, EventArgs e)
        {
            pongGame.StopGame();
            Close();
        }

        private void startLabel_Click(object sender, EventArgs e)
        {
            pongGame.StartNewGame();
        }

        private void pongGame_GameFinished(object sender, EventArgs e)
        {
            startLabel.Visible = true;
        }

        private void pongGame_GameStarted(object sender, EventArgs e)
        {
            // The info label is hidden here and nothing shows it again, while the Start label
            // comes back each time a game finishes.
            infoLabel.Visible = false;
            startLabel.Visible = false;
        }
    }
}
