// Stand-in for the xPC Target .NET device API (MathWorks.xPCTarget.FrameWork): an in-process
// simulated target PC that never touches the network. It keeps the protocol, address and port it
// is given without dialling them; Connect/Disconnect flip its connect state, Load/Unload replace
// its application, Start/Stop set the application's status. A loaded application makes its
// signals and parameters on demand from the block paths and names it is asked for, stores the
// parameter values written to it, and keeps the scopes added to it. It runs no model code, so its
// signals stay at 0 and its task execution times are 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace MathWorks.xPCTarget.FrameWork
{
    public enum XPCProtocol
    {
        TCPIP
    }

    public enum xPCAppStatus
    {
        AppStopped,
        AppRunning
    }

    public enum SCSTATUS
    {
        STOPPED,
        ACQUIRING
    }

    public enum SCTRIGGERMODE
    {
        FREERUN,
        SOFTWARE
    }

    public enum SCDISPLAYMODE
    {
        ROLLING
    }

    public class xPCException : Exception
    {
        public xPCException(string message) : base(message)
        {
        }
    }

    public class xPCTargetPC
    {
        internal const string UnloadedName = "<unloaded-application>";

        private bool connected;
        private xPCApplication application;

        public xPCTargetPC()
        {
            application = new xPCApplication(this, UnloadedName);
        }

        public XPCProtocol HostTargetComm { get; set; }

        public string TcpIpTargetAddress { get; set; }

        public string TcpIpTargetPort { get; set; }

        public bool IsConnected
        {
            get { return connected; }
        }

        public xPCApplication Application
        {
            get
            {
                CheckConnected();
                return application;
            }
        }

        public void Connect()
        {
            if (string.IsNullOrEmpty(TcpIpTargetAddress))
            {
                throw new xPCException("No target address given");
            }
            connected = true;
        }

        public void Disconnect()
        {
            connected = false;
        }

        /// <summary>
        /// The simulated target lives in this process, so it always answers.
        /// </summary>
        public bool Ping()
        {
            return true;
        }

        public void Load(string path)
        {
            CheckConnected();
            if (!File.Exists(path))
            {
                throw new xPCException("Application file not found: " + path);
            }
            application = new xPCApplication(this, Path.GetFileNameWithoutExtension(path));
        }

        public void Unload()
        {
            CheckConnected();
            application = new xPCApplication(this, UnloadedName);
        }

        /// <summary>
        /// The target restarts empty: its application is gone and the link to it is dropped.
        /// </summary>
        public void Reboot()
        {
            CheckConnected();
            application = new xPCApplication(this, UnloadedName);
            connected = false;
        }

        internal void CheckConnected()
        {
            if (!connected)
            {
                throw new xPCException("Target not connected");
            }
        }
    }

    public class xPCApplication
    {
        private readonly xPCTargetPC target;
        private readonly Stopwatch clock = new Stopwatch();
        private readonly xPCSignals signals;
        private readonly xPCParameters parameters;
        private readonly xPCScopes scopes;

        internal xPCApplication(xPCTargetPC target, string name)
        {
            this.target = target;
            Name = name;
            StopTime = double.PositiveInfinity;
            signals = new xPCSignals(this);
            parameters = new xPCParameters(this);
            scopes = new xPCScopes(this);
        }

        public string Name { get; private set; }

        public xPCAppStatus Status
        {
            get { return Running ? xPCAppStatus.AppRunning : xPCAppStatus.AppStopped; }
        }

        public xPCSignals Signals
        {
            get
            {
                Check();
                return signals;
            }
        }

        public xPCParameters Parameters
        {
            get
            {
                Check();
                return parameters;
            }
        }

        public xPCScopes Scopes
        {
            get
            {
                Check();
                return scopes;
            }
        }

        /// <summary>
        /// Seconds the application has run since its last start.
        /// </summary>
        public double ExecTime
        {
            get { return Math.Min(clock.Elapsed.TotalSeconds, StopTime); }
        }

        public double SampleTime { get; set; }

        public double StopTime { get; set; }

        public double AverageTeT
        {
            get { return 0; }
        }

        public double[] MaximumTeT
        {
            get { return new double[1]; }
        }

        public double[] MinimumTeT
        {
            get { return new double[1]; }
        }

        public bool CPUOverload
        {
            get { return false; }
        }

        public void Start()
        {
            Check();
            clock.Restart();
        }

        public void Stop()
        {
            Check();
            clock.Stop();
        }

        /// <summary>
        /// The application stops by itself once it has run for StopTime seconds.
        /// </summary>
        private bool Running
        {
            get
            {
                if (clock.IsRunning && clock.Elapsed.TotalSeconds >= StopTime)
                {
                    clock.Stop();
                }
                return clock.IsRunning;
            }
        }

        /// <summary>
        /// Signals, parameters and scopes exist only in a loaded application of a connected target.
        /// </summary>
        internal void Check()
        {
            target.CheckConnected();
            if (Name == xPCTargetPC.UnloadedName)
            {
                throw new xPCException("No application loaded");
            }
        }
    }

    public class xPCSignal
    {
        private readonly xPCApplication application;
        internal double value;

        internal xPCSignal(xPCApplication application, string blockPath, int id)
        {
            this.application = application;
            BlockPath = blockPath;
            SignalId = id;
            Width = 1;
            value = 0;
        }

        internal xPCSignal(xPCSignal source)
            : this(source.application, source.BlockPath, source.SignalId)
        {
        }

        public string BlockPath { get; private set; }

        public int SignalId { get; private set; }

        public int Width { get; private set; }

        public double GetValue()
        {
            return application.Signals.ById(SignalId).value;
        }
    }

    public class xPCTgtScopeSignal : xPCSignal
    {
        internal xPCTgtScopeSignal(xPCSignal source) : base(source)
        {
        }
    }

    public class xPCFileScopeSignal : xPCSignal
    {
        internal xPCFileScopeSignal(xPCSignal source) : base(source)
        {
        }
    }

    public class xPCSignals
    {
        private readonly xPCApplication application;
        private readonly Dictionary<string, xPCSignal> byPath = new Dictionary<string, xPCSignal>();
        private readonly List<xPCSignal> byId = new List<xPCSignal>();

        internal xPCSignals(xPCApplication application)
        {
            this.application = application;
        }

        public xPCSignal this[string blockPath]
        {
            get
            {
                application.Check();
                lock (byId)
                {
                    xPCSignal signal;
                    if (!byPath.TryGetValue(blockPath, out signal))
                    {
                        signal = new xPCSignal(application, blockPath, byId.Count);
                        byPath.Add(blockPath, signal);
                        byId.Add(signal);
                    }
                    return signal;
                }
            }
        }

        public double[] GetSignalsValue(int[] ids)
        {
            double[] values = new double[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                values[i] = ById(ids[i]).value;
            }
            return values;
        }

        internal xPCSignal ById(int id)
        {
            application.Check();
            lock (byId)
            {
                if (id < 0 || id >= byId.Count)
                {
                    throw new xPCException("No signal with id " + id);
                }
                return byId[id];
            }
        }
    }

    public class xPCParameter
    {
        private readonly xPCApplication application;
        private double[] value;

        internal xPCParameter(xPCApplication application, int id)
        {
            this.application = application;
            ParameterId = id;
            value = new double[1];
        }

        public int ParameterId { get; private set; }

        public double[] GetParam()
        {
            application.Check();
            return (double[])value.Clone();
        }

        public void SetParamAsync(double[] newValue)
        {
            application.Check();
            value = (double[])newValue.Clone();
        }
    }

    public class xPCParameters
    {
        private readonly xPCApplication application;
        private readonly Dictionary<Tuple<string, string>, xPCParameter> byName = new Dictionary<Tuple<string, string>, xPCParameter>();

        internal xPCParameters(xPCApplication application)
        {
            this.application = application;
        }

        public xPCParameter this[string blockName, string parameterName]
        {
            get
            {
                application.Check();
                Tuple<string, string> key = Tuple.Create(blockName, parameterName);
                lock (byName)
                {
                    xPCParameter parameter;
                    if (!byName.TryGetValue(key, out parameter))
                    {
                        parameter = new xPCParameter(application, byName.Count);
                        byName.Add(key, parameter);
                    }
                    return parameter;
                }
            }
        }

        /// <summary>
        /// The parameters live in this process, so there is nothing to re-read; the call still
        /// fails when the application is gone.
        /// </summary>
        public void Refresh()
        {
            application.Check();
        }
    }

    public abstract class xPCScope
    {
        protected readonly xPCApplication application;

        internal xPCScope(xPCApplication application, int id)
        {
            this.application = application;
            ScopeId = id;
            Status = SCSTATUS.STOPPED;
        }

        public int ScopeId { get; private set; }

        public SCSTATUS Status { get; private set; }

        public SCTRIGGERMODE TriggerMode { get; set; }

        public double TriggerLevel { get; set; }

        public int NumSamples { get; set; }

        public void Start()
        {
            application.Check();
            Status = SCSTATUS.ACQUIRING;
        }

        public void Stop()
        {
            application.Check();
            Status = SCSTATUS.STOPPED;
        }
    }

    public class xPCTargetScope : xPCScope
    {
        internal xPCTargetScope(xPCApplication application, int id) : base(application, id)
        {
            Signals = new xPCScopeSignals<xPCTgtScopeSignal>(application, s => new xPCTgtScopeSignal(s));
        }

        public SCDISPLAYMODE DisplayMode { get; set; }

        public bool Grid { get; set; }

        public xPCScopeSignals<xPCTgtScopeSignal> Signals { get; private set; }
    }

    public class xPCFileScope : xPCScope
    {
        internal xPCFileScope(xPCApplication application, int id) : base(application, id)
        {
            Signals = new xPCScopeSignals<xPCFileScopeSignal>(application, s => new xPCFileScopeSignal(s));
        }

        public string FileName { get; set; }

        public bool AutoRestart { get; set; }

        public xPCScopeSignals<xPCFileScopeSignal> Signals { get; private set; }
    }

    /// <summary>
    /// The signals a scope records, keyed by signal id.
    /// </summary>
    public class xPCScopeSignals<T> : IEnumerable<KeyValuePair<int, T>> where T : xPCSignal
    {
        private readonly xPCApplication application;
        private readonly Func<xPCSignal, T> create;
        private readonly SortedDictionary<int, T> signals = new SortedDictionary<int, T>();

        internal xPCScopeSignals(xPCApplication application, Func<xPCSignal, T> create)
        {
            this.application = application;
            this.create = create;
        }

        public void Add(int signalId)
        {
            signals[signalId] = create(application.Signals.ById(signalId));
        }

        public void Remove(int signalId)
        {
            application.Check();
            if (!signals.Remove(signalId))
            {
                throw new xPCException("Signal " + signalId + " is not in the scope");
            }
        }

        public void Refresh()
        {
            application.Check();
        }

        public IEnumerator<KeyValuePair<int, T>> GetEnumerator()
        {
            application.Check();
            return signals.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The scopes of one kind, keyed by scope id; ids are shared by all kinds of one application.
    /// </summary>
    public class xPCScopeCollection<T> : IEnumerable<KeyValuePair<int, T>> where T : xPCScope
    {
        private readonly xPCScopes owner;
        private readonly Func<int, T> create;
        private readonly SortedDictionary<int, T> scopes = new SortedDictionary<int, T>();

        internal xPCScopeCollection(xPCScopes owner, Func<int, T> create)
        {
            this.owner = owner;
            this.create = create;
        }

        public int Count
        {
            get
            {
                owner.Application.Check();
                return scopes.Count;
            }
        }

        public T Add()
        {
            owner.Application.Check();
            T scope = create(owner.NextId());
            scopes.Add(scope.ScopeId, scope);
            return scope;
        }

        public void Remove(int scopeId)
        {
            owner.Application.Check();
            if (!scopes.Remove(scopeId))
            {
                throw new xPCException("No scope with id " + scopeId);
            }
        }

        public IEnumerator<KeyValuePair<int, T>> GetEnumerator()
        {
            owner.Application.Check();
            return scopes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class xPCTargetScopeCollection : xPCScopeCollection<xPCTargetScope>
    {
        internal xPCTargetScopeCollection(xPCScopes owner)
            : base(owner, id => new xPCTargetScope(owner.Application, id))
        {
        }
    }

    public class xPCFileScopeCollection : xPCScopeCollection<xPCFileScope>
    {
        internal xPCFileScopeCollection(xPCScopes owner)
            : base(owner, id => new xPCFileScope(owner.Application, id))
        {
        }
    }

    public class xPCScopes
    {
        private int lastId;

        internal xPCScopes(xPCApplication application)
        {
            Application = application;
            TargetScopes = new xPCTargetScopeCollection(this);
            FileScopes = new xPCFileScopeCollection(this);
        }

        internal xPCApplication Application { get; private set; }

        public xPCTargetScopeCollection TargetScopes { get; private set; }

        public xPCFileScopeCollection FileScopes { get; private set; }

        /// <summary>
        /// The scopes live in this process, so there is nothing to re-read; the call still fails
        /// when the application is gone.
        /// </summary>
        public void RefreshAll()
        {
            Application.Check();
        }

        internal int NextId()
        {
            return ++lastId;
        }
    }
}
