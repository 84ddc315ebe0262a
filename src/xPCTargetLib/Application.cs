using System.ComponentModel;
using SmartFrameWork.SmartLicence;
using MathWorks.xPCTarget.FrameWork;


namespace xPCTargetLib
{
    /// <summary>
    /// Wraps an xPC application and passes each property straight through to it.
    /// </summary>
    [LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class Application
    {
        private xPCApplication app;

        /// <summary>
        /// Runs once before first use, so an invalid license stops the type from loading at all.
        /// </summary>
        static Application()
        {
            LicenseManager.Validate(typeof(Application));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="app"></param>
        public Application(xPCApplication app)
        {
            // Every property reads the wrapped application, so a null argument only fails on first
            // property access.
            this.app = app;
        }

        /// <summary>
        /// Average TET (ms)
        /// </summary>
        public double AverageTeT
        {
            get
            {
                return app.AverageTeT;
            }
        }

        /// <summary>
        /// True if the CPU has not been able to complete all tasks at clock interrupts
        /// </summary>
        public bool CPUOverload
        {
            get
            {
                return app.CPUOverload;
            }
        }

        /// <summary>
        /// Task execution time for all tasks
        /// </summary>
        public double ExecTime
        {
            get
            {
                return app.ExecTime;
            }
        }

        /// <summary>
        /// Maximum TET on each task
        /// </summary>
        public double[] MaximumTeT
        {
            get
            {
                // The cast fails if the wrapped value is not a double array; there is one entry
                // per task.
                return (double[])app.MaximumTeT;
            }
        }

        /// <summary>
        /// Minimum TET on each task (ms)
        /// </summary>
        public double[] MinimumTeT
        {
            get
            {
                return (double[])app.MinimumTeT;
            }
        }

        /// <summary>
        /// Returns the name of the application
        /// </summary>
        public string Name
        {
            get
            {
                return (string)app.Name;
            }
        }

        /// <summary>
        /// Sample time of simulation (s)
        /// </summary>
        public double SampleTime
        {
            get
            {
                return app.SampleTime;
            }
            // The value is passed on unchecked; any range rule is left to the wrapped application.
            set
            {
                app.SampleTime = value;
            }
        }

        /// <summary>
        /// The stop time of the simulation, in seconds.
        /// </summary>
        public double StopTime
        {
            get
            {
                return app.StopTime;
            }
            set
            {
                app.StopTime = value;
            }
        }
    }
}
