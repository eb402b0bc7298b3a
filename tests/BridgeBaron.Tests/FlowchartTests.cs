using System;
using System.IO;
using System.Runtime.CompilerServices;
using BridgeBaron.Flowchart;
using Xunit;

namespace BridgeBaron.Tests {
    public class FlowchartTests {
        /// <summary>A chart shipped in the program's data folder.</summary>
        static string Shipped(string name, [CallerFilePath] string source = null) {
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "002_BridgeBaron", "Data", "ENG", "Flowcharts", name);
        }

        [Fact]
        public void AChartOpensAtItsRoot() {
            // The user's data folder, where the program reads the charts, is a new one under the temp folder.
            string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            string folder = Path.Combine(home, "BridgeBaron", "Data", "ENG\\Flowcharts");
            Directory.CreateDirectory(folder);
            File.Copy(Shipped("Opening.fv"), Path.Combine(folder, "Opening.fv"));
            FlowchartScreen chart = new FlowchartScreen();
            chart.SetStartLocation(chart.WhichFlowchartIndex("Opening"));
            Assert.StartsWith("Count your high card points", string.Join("", chart.CurrentCommentText()));
        }
    }
}
