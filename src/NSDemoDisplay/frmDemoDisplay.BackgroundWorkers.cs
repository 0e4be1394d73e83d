/*
 * Runs a chain of five statistics steps on BackgroundWorker threads, plus the worker handlers for
 * Excel export, quantity-bank update, update install and setup-file check. Each statistics step
 * has its own init method that builds a fresh worker and captures the shared OutputStream list in
 * lambdas. Each step's completion handler then resets the status-strip progress bar, builds the
 * next worker, starts it and disposes the finished one. So the order is fixed: alignment, scatter,
 * dynamic analysis, reconstruction, cross-spectral density. An error in any step stops the chain.
 * All five statistics workers report progress through the Excel export progress handler, which
 * clamps percentages.
 */
namespace NSDemoDisplay
{
    using NSAllClasses;
    using NSMyXMLOperations;
    using BrimeDex;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    public partial class frmDemoDisplay : Form
    {
        #region ERROR HANDLING

        #region PROGRESS BAR

        /// <summary>
        /// Builds a new worker for every run. If handlers were added again to an existing instance,
        /// the subscriptions would stack and DoWork would run once per subscription. The streams
        /// reach DoWork through lambda captures instead of the RunWorkerAsync argument.
        /// </summary>
        void init_progress_bar_analysis(AllClasses.QuantityDataStream Stream1, AllClasses.QuantityDataStream Stream2, List<AllClasses.QuantityDataStream> OutputStream)
    {
            //iterate init again!
            StatisticsProcessStreams_worker = new BackgroundWorker();
            StatisticsProcessStreams_worker.WorkerReportsProgress = true;
            StatisticsProcessStreams_worker.WorkerSupportsCancellation = true;
            // The progress handler is shared with the Excel export. It clamps any reported
            // percentage into 0..100 before it touches the bar.
            StatisticsProcessStreams_worker.ProgressChanged += new ProgressChangedEventHandler(ExcelExport_worker_ProgressChanged);
            StatisticsProcessStreams_worker.DoWork += new DoWorkEventHandler((sender, e) => StatisticsProcessStreams_worker_DoWork(sender, e, Stream1, Stream2, OutputStream));
            // Only OutputStream is forwarded to completion, because the later steps work on the
            // list alone and no longer need Stream1 and Stream2.
            StatisticsProcessStreams_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((sender1, e1) => StatisticsProcessStreams_worker_RunWorkerCompleted(sender1, e1, OutputStream));
        }

        /// <summary>
        /// Same pattern as the alignment init, but the only captured input is the list produced by
        /// the previous step.
        /// </summary>
        void init_progress_bar_scatter_plot(List<AllClasses.QuantityDataStream> OutputStream)
    {
            //iterate init again!
            StatisticsScatterPlot_worker = new BackgroundWorker();
            StatisticsScatterPlot_worker.WorkerReportsProgress = true;
            StatisticsScatterPlot_worker.WorkerSupportsCancellation = true;
            StatisticsScatterPlot_worker.ProgressChanged += new ProgressChangedEventHandler(ExcelExport_worker_ProgressChanged);
            StatisticsScatterPlot_worker.DoWork += new DoWorkEventHandler((sender, e) => StatisticsScatterPlot_worker_DoWork(sender, e, OutputStream));
            StatisticsScatterPlot_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((sender1, e1) => StatisticsScatterPlot_worker_RunWorkerCompleted(sender1, e1, OutputStream));
        }

        void init_progress_bar_dynamic_analysis(List<AllClasses.QuantityDataStream> OutputStream)
    {
            //iterate init again!
            StatisticsDynamicAnalysisPlot_worker = new BackgroundWorker();
            StatisticsDynamicAnalysisPlot_worker.WorkerReportsProgress = true;
            StatisticsDynamicAnalysisPlot_worker.WorkerSupportsCancellation = true;
            StatisticsDynamicAnalysisPlot_worker.ProgressChanged += new ProgressChangedEventHandler(ExcelExport_worker_ProgressChanged);
            StatisticsDynamicAnalysisPlot_worker.DoWork += new DoWorkEventHandler((sender, e) => StatisticsDynamicAnalysis_worker_DoWork(sender, e, OutputStream));
            StatisticsDynamicAnalysisPlot_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((sender1, e1) => StatisticsDynamicAnalysis_worker_RunWorkerCompleted(sender1, e1, OutputStream));
        }

        void init_progress_bar_reconstruction(List<AllClasses.QuantityDataStream> OutputStream)
    {
            //iterate init again!
            StatisticsReconstructionPlot_worker = new BackgroundWorker();
            StatisticsReconstructionPlot_worker.WorkerReportsProgress = true;
            StatisticsReconstructionPlot_worker.WorkerSupportsCancellation = true;
            StatisticsReconstructionPlot_worker.ProgressChanged += new ProgressChangedEventHandler(ExcelExport_worker_ProgressChanged);
            StatisticsReconstructionPlot_worker.DoWork += new DoWorkEventHandler((sender, e) => StatisticsReconstruction_worker_DoWork(sender, e, OutputStream));
            StatisticsReconstructionPlot_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((sender1, e1) => StatisticsReconstruction_worker_RunWorkerCompleted(sender1, e1, OutputStream));
        }

        /// <summary>
        /// Last link of the chain: its completion handler finishes the run instead of building
        /// another worker.
        /// </summary>
        void init_progress_bar_cspd(List<AllClasses.QuantityDataStream> OutputStream)
    {
            //iterate init again!
            StatisticsCSPDPlot_worker = new BackgroundWorker();
            StatisticsCSPDPlot_worker.WorkerReportsProgress = true;
            StatisticsCSPDPlot_worker.WorkerSupportsCancellation = true;
            StatisticsCSPDPlot_worker.ProgressChanged += new ProgressChangedEventHandler(ExcelExport_worker_ProgressChanged);
            StatisticsCSPDPlot_worker.DoWork += new DoWorkEventHandler((sender, e) => StatisticsCrossPowerDensity_worker_DoWork(sender, e, OutputStream));
            StatisticsCSPDPlot_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((sender1, e1) => StatisticsCrossPowerDensity_worker_RunWorkerCompleted(sender1, e1, OutputStream));
        }

        /// <summary>
        /// After a step whose DoWork threw: hides the bar, shows the error and returns true.
        /// </summary>
        bool StatisticsStepFailed(RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
                return false;
            tspbProgressBar.Visible = false;
            tsslStatus.Text = e.Error.Message;
            return true;
        }

        /// <summary>
        /// The completion of each step starts the next one: alignment, scatter, dynamic analysis,
        /// reconstruction, cross-spectral density. The handler runs even if DoWork threw; a failed
        /// step shows its error and ends the chain.
        /// </summary>
        void StatisticsProcessStreams_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e, List<AllClasses.QuantityDataStream> OutputStream)
    {
            if (StatisticsStepFailed(e))
                return;
            // The bar is reset and made visible again before the next step starts, so each step's
            // progress is shown from 0.
            tspbProgressBar.Value = 0;
            tspbProgressBar.Visible = true;
            tsslStatus.Text = "Scatter Plotting ... ";
            init_progress_bar_scatter_plot(OutputStream);
            // The next step is started only from inside this completion handler, so it cannot
            // begin before the previous DoWork has returned, and the steps never overlap.
            StatisticsScatterPlot_worker.RunWorkerAsync();
            //removing the background worker sub - this is stupid but works !
            StatisticsProcessStreams_worker.Dispose();
        }

        void StatisticsScatterPlot_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e, List<AllClasses.QuantityDataStream> OutputStream)
    {
            if (StatisticsStepFailed(e))
                return;
            tspbProgressBar.Value = 0;
            tspbProgressBar.Visible = true;
            tsslStatus.Text = "Dynamic Analysis ... ";
            init_progress_bar_dynamic_analysis(OutputStream);
            StatisticsDynamicAnalysisPlot_worker.RunWorkerAsync();
            //removing the background worker sub - this is stupid but works !
            StatisticsScatterPlot_worker.Dispose();
        }

        void StatisticsDynamicAnalysis_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e, List<AllClasses.QuantityDataStream> OutputStream)
    {
            if (StatisticsStepFailed(e))
                return;
            tspbProgressBar.Value = 0;
            tspbProgressBar.Visible = true;
            tsslStatus.Text = "Reconstruction ... ";
            init_progress_bar_reconstruction(OutputStream);
            StatisticsReconstructionPlot_worker.RunWorkerAsync();
            //removing the background worker sub - this is stupid but works !
            StatisticsDynamicAnalysisPlot_worker.Dispose();
        }

        void StatisticsReconstruction_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e, List<AllClasses.QuantityDataStream> OutputStream)
    {
            if (StatisticsStepFailed(e))
                return;
            tspbProgressBar.Value = 0;
            tspbProgressBar.Visible = true;
            tsslStatus.Text = "Cross Spectral Power Density ... ";
            init_progress_bar_cspd(OutputStream);
            StatisticsCSPDPlot_worker.RunWorkerAsync();
            //removing the background worker sub - this is stupid but works !
            StatisticsReconstructionPlot_worker.Dispose();
        }

        /// <summary>
        /// Unlike the earlier steps, this handler does not call StatisticsStepFailed. It hides the
        /// bar whether or not DoWork threw, and only the status text differs.
        /// </summary>
        void StatisticsCrossPowerDensity_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e, List<AllClasses.QuantityDataStream> OutputStream)
    {
            tspbProgressBar.Value = 0;
            tspbProgressBar.Visible = false;
            // For example, a clean run shows "Done", while an exception thrown in
            // CrossPowerDensityPlot shows that exception's message.
            tsslStatus.Text = e.Error == null ? "Done" : e.Error.Message;
            //removing the background worker sub - this is stupid but works !
            StatisticsCSPDPlot_worker.Dispose();
        }

        void StatisticsProcessStreams_worker_DoWork(object sender, DoWorkEventArgs e, AllClasses.QuantityDataStream Stream1, AllClasses.QuantityDataStream Stream2, List<AllClasses.QuantityDataStream> OutputStream)
    {
            // DoWork runs on a worker thread, so the progress bar is reset on the UI thread.
            Invoke((MethodInvoker)(() => tspbProgressBar.Value = 0));
            // The same OutputStream list object is captured by every later init method, so
            // whatever this step leaves in it is exactly what the scatter, dynamic, reconstruction
            // and density steps receive.
            Analysis.ReturnSameLengthStreams(sender as BackgroundWorker, Stream1, Stream2, OutputStream);
    }

        void StatisticsScatterPlot_worker_DoWork(object sender, DoWorkEventArgs e, List<AllClasses.QuantityDataStream> OutputStream)
    {
            // Invoke is synchronous, so the worker thread waits here until the UI thread has reset
            // the bar and only then starts plotting.
            Invoke((MethodInvoker)(() => tspbProgressBar.Value = 0));
            BackgroundWorker Background_worker = sender as BackgroundWorker;

        // A new, named chart is created for every scatter run and handed to ScatterPlot together
        // with the worker and the list.
        Chart scatter_chart = new Chart();
        scatter_chart.Name = "scatter_chart";

            ScatterPlot(Background_worker, OutputStream, scatter_chart);
    }

        void StatisticsDynamicAnalysis_worker_DoWork(object sender, DoWorkEventArgs e, List<AllClasses.QuantityDataStream> OutputStream)
    {
            Invoke((MethodInvoker)(() => tspbProgressBar.Value = 0));
            // The worker that raised DoWork is passed on, so DynamicPlot receives the same
            // instance whose progress events reach the shared clamping handler.
            DynamicPlot(sender as BackgroundWorker, OutputStream);
    }

        void StatisticsReconstruction_worker_DoWork(object sender, DoWorkEventArgs e, List<AllClasses.QuantityDataStream> OutputStream)
    {
            Invoke((MethodInvoker)(() => tspbProgressBar.Value = 0));
            ReconstructPlot(sender as BackgroundWorker, OutputStream);
    }

        void StatisticsCrossPowerDensity_worker_DoWork(object sender, DoWorkEventArgs e, List<AllClasses.QuantityDataStream> OutputStream)
    {
            Invoke((MethodInvoker)(() => tspbProgressBar.Value = 0));
            CrossPowerDensityPlot(sender as BackgroundWorker, OutputStream);
    }

        #endregion PROGRESS BAR

        /// <summary>
        /// The current value of excel_export_option decides which export runs. The same field is
        /// read again on completion to decide whether charts are exported afterwards.
        /// </summary>
        void ExcelExport_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Invoke((MethodInvoker)(() => tspbProgressBar.Value = 0));
            BackgroundWorker Background_worker = sender as BackgroundWorker;

            switch (excel_export_option)
            {
                case 1:
                    {
                        ExcelExport_All(Background_worker);
                        break;
                    }
                case 0:
                    {
                        ExcelExport_selected(Background_worker);
                        break;
                    }
                // Options 2 and 3 do the same work here. They differ only in the completion
                // handler, where option 3 also exports the report charts.
                case 2:
                    {
                        Excel.ExcelExport_Graph(Background_worker);
                        break;
                    }
                case 3:
                    {
                        Excel.ExcelExport_Graph(Background_worker);
                        break;
                    }
                // Options 4, 5, 6 and any unlisted value do no export work in this handler.
                // Completion then only hides the bar and shows Ready.
                case 4:
                case 5:
                case 6:
                    {
                        break;
                    }
                case 7:
                    {
                        Excel.ExcelExport_SYNC(Background_worker);
                        break;
                    }
                default:
                    break;
                    
            }


        }

        void ExcelExport_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            tspbProgressBar.Value = 0;
            tspbProgressBar.Visible = false;
            // Ready is set first and replaced by the error message when DoWork threw. In that case
            // the chart export below is skipped.
            tsslStatus.Text = "Ready";
            if (e.Error != null)
            {
                tsslStatus.Text = e.Error.Message;
                return;
            }

            // Only options 3 and 7 export the report charts afterwards, and only after an export
            // that did not fail. This runs on the completion thread once the worker has finished.
            switch (excel_export_option)
            {
                case 3:
                case 7:
                    {
                        export_report_charts();
                        break;
                    }
            }
        }

        /// <summary>
        /// Clamps the reported percentage so that a value outside 0..100 never reaches the bar. For
        /// example, 130 sets 100, -5 sets 0, and 42 is passed through.
        /// </summary>
        void ExcelExport_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage > 100)
            {
                tspbProgressBar.Value = 100;
                return;
            }
            if (e.ProgressPercentage < 0)
            {
                tspbProgressBar.Value = 0;
                return;
            }
            tspbProgressBar.Value = e.ProgressPercentage;
        }

        void UpdateQuantityBank_DoWork(object sender, DoWorkEventArgs e)
        {
            // The reset goes through Invoke because DoWork runs on the worker thread.
            // UpdateQuantityBank then receives the worker for its own use.
            Invoke((MethodInvoker)(() => tspbProgressBar.Value = 0));
            UpdateQuantityBank(sender as BackgroundWorker);
        }

        void installUpdateNow_DoWork(object sender, DoWorkEventArgs e)
        {
            tspbProgressBar.Value = 0;
            installUpdateNow(sender as BackgroundWorker);
        }

        /// <summary>
        /// e.Error is not checked here, so the status returns to Ready and the bar is hidden even
        /// if installUpdateNow threw.
        /// </summary>
        void installUpdateNow_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            tspbProgressBar.Value = 0;
            tspbProgressBar.Visible = false;
            tsslStatus.Text = "Ready";
        }

        private void installUpdateNow_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Negative percentages are ignored and leave the bar at its last value. Values above
            // 100 are passed on unchanged, unlike in the Excel export handler.
            if (e.ProgressPercentage >= 0)
            {
                tspbProgressBar.Value = e.ProgressPercentage;
            }
        }

        void UpdateSetUpFileCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            tspbProgressBar.Value = 0;
            UpdateSetUpFileCheck(sender as BackgroundWorker);
        }

        void UpdateSetUpFileCheck_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Passes the reported percentage straight to the bar, with no range check.
            tspbProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Like the install completion, this handler ignores e.Error and always ends with the bar
        /// hidden and the status set to Ready.
        /// </summary>
        void UpdateSetUpFileCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            tspbProgressBar.Value = 0;
            tspbProgressBar.Visible = false;
            tsslStatus.Text = "Ready";
        }

        #endregion ERROR HANDLING
    }
}
