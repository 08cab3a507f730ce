/*
 * Opens a real window, moves it by its title through setFormPosition, and checks the new location
 * and the unchanged size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IXVOFEN;
using Xunit;

namespace IXVOFEN.Tests
{
	public class SetFormPositionTests
	{
		/// <summary>
		/// Runs queued window messages until the form reaches the wanted location, giving up after
		/// five seconds so that a missed move fails the assertions instead of hanging.
		/// </summary>
		private static void Pump(Form form, Point ptWanted)
		{
			DateTime end = DateTime.Now.AddSeconds(5);
			do
			{
				Application.DoEvents();
			}
			while (form.Location != ptWanted && DateTime.Now < end);
		}

		[Fact]
		public void SetFormPosition_MovesTheWindowFoundByTitleAndKeepsItsSize()
		{
			using (Form form = new Form())
			{
				form.Text = "Fensterposition " + Guid.NewGuid();
				form.StartPosition = FormStartPosition.Manual;
				form.Location = new Point(10, 10);
				form.Size = new Size(320, 240);
				form.Show();
				Pump(form, new Point(10, 10));
				Size size = form.Size;

				new setFormPosition(null, form.Text, 200, 150);
				Pump(form, new Point(200, 150));

				Assert.Equal(new Point(200, 150), form.Location);
				Assert.Equal(size, form.Size);
			}
		}
	}
}
