/*
 * Lists flowchart titles, shows the selected flowchart's intro text and opens a modal show window
 * for it. Each selection change replaces SelectedFlowChart with a new FlowchartScreen set to the
 * chosen index, so both the Show button and a double-click pass that instance on. The
 * bidding-situation constructor stores a default index, and the Default button returns the
 * selection to it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BridgeBaron.Flowchart;
using BridgeBaron.Models;

namespace BridgeBaron.GUI
{
	/// <summary>
	/// Interaction logic for FlowChartWindow.xaml
	/// </summary>
	public partial class FlowChartWindow : Window
	{
		FlowchartScreen SelectedFlowChart;
		private int defaultIndex = 0;

		public FlowChartWindow()
		{
			InitializeComponent();

			SelectedFlowChart = new FlowchartScreen();
			TitlesList.ItemsSource = SelectedFlowChart.GetVectorOfFlowchartTitles();
			TitlesList.SelectedIndex = 0;
			TitlesList.Focus();
		}

		public FlowChartWindow(string biddingSituation)
		{
			InitializeComponent();

			SelectedFlowChart = new FlowchartScreen();
			TitlesList.ItemsSource = SelectedFlowChart.GetVectorOfFlowchartTitles();
			// Index of the flowchart matching the given bidding situation; the Default button uses
			// it, and so does the flag passed to the show window.
			defaultIndex = SelectedFlowChart.WhichFlowchartIndex(biddingSituation);

			TitlesList.SelectedIndex = 0;

			// Passing null sender and args works because the handler reads neither; it moves the
			// selection from 0 to the default index.
			DefaultButton_OnClick(null, null);
			TitlesList.Focus();
		}

		private void TitlesList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			DescriptionRichTextBox.Document.Blocks.Clear();

			SelectedFlowChart = new FlowchartScreen();

			List<string> introDesc = SelectedFlowChart.GetFlowchartIntro(TitlesList.SelectedIndex);
			// The show window draws the screen's current flowchart.
			if (TitlesList.SelectedIndex >= 0) SelectedFlowChart.SetStartLocation(TitlesList.SelectedIndex);

			FlowDocument doc = new FlowDocument();
			string desc = string.Empty;

			// Intro lines are joined with no separator before the whole text is normalized.
			for (int i = 0; i < introDesc.Count; i++)
			{
				desc += introDesc[i];
			}

			doc.Blocks.Add(new Paragraph(new Run(GameManager.Instance.NormilizeFlowChartDesc(desc))));
			DescriptionRichTextBox.Document = doc;
		}

		private void DefaultButton_OnClick(object sender, RoutedEventArgs e)
		{
			// Falls back to the first title when the default index is past the list, e.g. index 7
			// with 5 titles selects index 0.
			if (TitlesList.Items.Count > defaultIndex)
			{
				TitlesList.SelectedIndex = defaultIndex;
				TitlesList.Focus();
				TitlesList.ScrollIntoView(TitlesList.Items[defaultIndex]);
			}
			else
			{
				TitlesList.SelectedIndex = 0;
				TitlesList.Focus();
				TitlesList.ScrollIntoView(TitlesList.Items[0]);
			}
		}

		private void CancelButton_OnClick(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void ShowFlowChartWindowButton_OnClick(object sender, RoutedEventArgs e)
		{
			// The second argument tells the show window whether the selected flowchart is the
			// default one.
			FlowChartShowWindow showFlowChartWindow = new FlowChartShowWindow(SelectedFlowChart, defaultIndex == TitlesList.SelectedIndex);
			showFlowChartWindow.Owner = this;
			showFlowChartWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			showFlowChartWindow.ShowDialog();
		}

		private void TitlesList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			FlowChartShowWindow showFlowChartWindow = new FlowChartShowWindow(SelectedFlowChart, defaultIndex == TitlesList.SelectedIndex);
			showFlowChartWindow.Owner = this;
			showFlowChartWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			showFlowChartWindow.ShowDialog();
		}
	}
}
