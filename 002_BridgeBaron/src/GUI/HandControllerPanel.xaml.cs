/*
 * StackPanel subclass that adds no behavior; its parameterless constructor only calls the base
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using BridgeBaron.GUI;
using BridgeBaron.Models;
using BridgeBaron.Controllers;

namespace BridgeBaron.GUI
{
	public class HandControllerPanel : StackPanel
	{
		public HandControllerPanel() :
			base() { }
	}
}
