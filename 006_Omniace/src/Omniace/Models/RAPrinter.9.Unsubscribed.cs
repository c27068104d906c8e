using Omniace.Models;
using Omniace.Modules;
using Omniace.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.System;
using Windows.UI.Popups;
using Microsoft.Graphics.Canvas;
using Windows.UI.Xaml;
using static Omniace.Models.Constant;
using static System.Math;
using System.Runtime.CompilerServices;

namespace Omniace.Models
{
    public partial class RAPrinter
    {
        /// <summary>
        /// Y軸チャートを1行ずつ印刷する
        /// </summary>
        /// <param name="sheet">原反</param>
        /// <returns></returns>
        public async Task PrintYTChart(Sheet sheet)
        {
            if (sheet == null)
            {
                return;
            }

            var channelSet = MakeChannelSetForGraph(sheet);
            var graphs = channelSet.Item1;
            var maxCount = channelSet.Item2;
            if (graphs == null)
            {
                return;
            }

            // The arrays returned by MakeChannelSetForGraph are replaced with empty lists, so only
            // the channels assigned below are printed.
            for (int i = 0; i < graphs.Length; i++)
            {
                graphs[i] = new List<Channel>();
            }

            for (int i = 0; i < sheet.ChannelCount; i++)
            {
                var ch = sheet.DisplayChannels[i];
                // Channels of type 5 or 12, and any that are inactive, hidden or have no assigned
                // area, are left off the chart.
                if (ch.Type != 5 && ch.Type != 12 && ch.Active && ch.ChannelVisibility && ch.AssignedArea != null)
                {
                    int graphNo = 0;
                    if (GraphSetting.ConvertAreaName2GraphName(GraphSetting.GetAreaName(ch.AssignedArea.Name, GraphSetting.AreaName.G1), out GraphSetting.GraphName graphName))
                    {
                        graphNo = (int)graphName;
                        // A graph number past the end of the array is dropped instead of throwing.
                        if (graphNo < graphs.Length)
                        {
                            graphs[graphNo].Add(ch);
                            if (maxCount < graphs[graphNo].Count)
                            {
                                maxCount = graphs[graphNo].Count;
                            }
                        }
                    }
                }
            }

            var rowChannels = new List<Channel>();
            // Each row takes the row-th channel of every graph. For example, graphs with 3, 1 and
            // 2 channels give maxCount 3, and the rows hold 3, 2 and 1 channels.
            for (int row = 0; row < maxCount; row++)
            {
                // Checks for cancellation once per row, so an abort stops the job between rows and
                // never partway through an image.
                WaitRevCmdCTS?.Token.ThrowIfCancellationRequested();

                rowChannels.Clear();
                for (int i = 0; i < graphs.Length; i++)
                {
                    if (graphs[i].Count > row)
                    {
                        rowChannels.Add(graphs[i][row]);
                    }
                }

                var rt = DrawYAxisForOneRow(4f, rowChannels, Constant.PrintYTChartHeight, false);
                await PrintImage(rt, (int)rt.Bounds.Height);
                // The render target is disposed after each row because one is created per row.
                rt?.Dispose();
            }
        }
    }
}
