/*
 * Drives an xPC target machine as a periodic background task. It connects over TCP/IP, loads,
 * starts, stops and unloads a real-time application, and keeps a model's signal and parameter
 * objects in step with that application. The constructor takes the signal and parameter lists from
 * the model and sets a 100 ms default interval, which Start replaces with the target info's
 * non-zero interval. In the BackgroundTask overrides, prepare records the IDs of scalar signals
 * and reads current parameter values, and run reads those signals in one batch call and sends
 * every parameter marked Dirty. The framework's signal and parameter collections are captured on
 * connect or start and set to null on stop, and two name-keyed caches are emptied at the same
 * time. Most reads and writes check AppRunning and those collections first, and return 0, null or
 * nothing when they are unavailable.
 */
using log4net;
using MathWorks.xPCTarget.FrameWork;
using SmartCore;
using SmartFrameWork;
using System;
using System.Collections.Generic;
using System.Linq;

namespace xPCTargetLib
{
    /// <summary>
    /// xPC引擎类
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
    public class xPCTargetEngine : BackgroundTask
    {
        #region 属性和变量
        /// <summary>
        /// 未加载模型时目标机上应用程序的名称
        /// </summary>
        private const string UnloadedApplicationName = "<unloaded-application>";
        /// <summary>
        /// xPC目标信息
        /// </summary>
        private xPCTargetInfo targetInfo;
        /// <summary>
        /// xPC目标模型
        /// </summary>
        private xPCModel model;
        /// <summary>
        /// 需要访问的信号
        /// </summary>
        private List<xPCSignal> signals;     // 所有要读取的信号
        private List<string> signalsNames;     // 所有要读取的信号名称
        /// <summary>
        /// 需要访问的参数
        /// </summary>
        private List<xPCParameter> parameters;     // 所有要访问的参数
        /// <summary>
        /// 是否刷新xpC信号和参数中的值
        /// </summary>
        private bool refresh = false;
        /// <summary>
        /// 存储xPClib中信号的ID
        /// </summary>
        private Dictionary<xPCSignal, int> xPClibSignalsDic;

        /// <summary>
        /// 保存参数引用
        /// </summary>
        private MathWorks.xPCTarget.FrameWork.xPCParameters xPCParameters;
        /// <summary>
        /// 保存信号引用
        /// </summary>
        private MathWorks.xPCTarget.FrameWork.xPCSignals xPCSignals;
        /// <summary>
        /// 保存信号字典
        /// </summary>
        private Dictionary<string, MathWorks.xPCTarget.FrameWork.xPCSignal> xPCSignalsDic;
        /// <summary>
        /// 保存参数字典
        /// </summary>
        private Dictionary<string, MathWorks.xPCTarget.FrameWork.xPCParameter> xPCParametersDic;

        /// <summary>
        /// xPCTarget底层类，控制xPC目标机
        /// </summary>
        private MathWorks.xPCTarget.FrameWork.xPCTargetPC target;
        #endregion

        #region 构造函数
        /// <summary>
        /// 静态构造函数，校验许可
        /// </summary>
        static xPCTargetEngine()
        {
            // Runs once, before the type is first used; LicenseManager.Validate throws a
            // LicenseException when the provider named in the class attribute grants no license,
            // so no engine can be constructed without one.
            System.ComponentModel.LicenseManager.Validate(typeof(xPCTargetEngine));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info">xPC目标信息</param>
        /// <param name="model">xPC模型</param>
        public xPCTargetEngine(xPCTargetInfo info, xPCModel model)
        {
            // The three dictionaries are created here and never replaced, so later lookups and
            // Clear calls always have an instance to work on.
            xPClibSignalsDic = new Dictionary<xPCSignal, int>();
            xPCParametersDic = new Dictionary<string, MathWorks.xPCTarget.FrameWork.xPCParameter>();  // 初始化xPC参数池
            xPCSignalsDic = new Dictionary<string, MathWorks.xPCTarget.FrameWork.xPCSignal>();    // 初始化xPC信号池
            target = new MathWorks.xPCTarget.FrameWork.xPCTargetPC();
            this.Register();

            targetInfo = info;
            // Gives the target info a back-reference to this engine; the TargetInfo setter repeats
            // this for any info assigned later.
            targetInfo.Engine = this;

            // With a null model, signals, signalsNames and parameters stay null, and the Model
            // setter does not fill them later.
            if (model != null)
            {
                this.model = model;
                // 获取模型中已保存的信号和参数
                signals = model.GetAllSignals();
                signalsNames = GetAllSignalsNames(signals);
                parameters = model.GetParameters();
            }

            // 设置引擎的时间间隔默认100ms
            Interval = 100;
        }
        #endregion

        #region 函数
        /// <summary>
        /// 获取信号名称列表
        /// </summary>
        /// <param name="signals">信号列表</param>
        /// <returns>信号名称列表</returns>
        private List<string> GetAllSignalsNames(List<xPCSignal> signals)
        {
            // Keeps the order of the input list and keeps duplicate names; the result has one
            // entry per signal.
            List<string> list = new List<string>();
            foreach (var entry in signals)
            {
                list.Add(entry.SigName);
            }
            return list;
        }

        /// <summary>
        /// 连接xPC目标机
        /// </summary>
        /// <returns>是否已连接</returns>
        public bool ConnectTarget()
        {
            bool flgConnection = false;
            // The transport is fixed to TCP/IP, and the address and port come from TargetInfo, so
            // TargetInfo must be set before connecting.
            target.HostTargetComm = MathWorks.xPCTarget.FrameWork.XPCProtocol.TCPIP;
            target.TcpIpTargetAddress = TargetInfo.IpAddress;  // 设置xPC目标机IP
            target.TcpIpTargetPort = TargetInfo.Port;  // 设置通讯端口
            try
            {
                target.Connect();   // 连接主机和目标机

                // If an application is already running when the connection is made, the signal and
                // parameter collections are captured here, so reads work without a call to
                // StartModel.
                if (target.IsConnected && AppRunning)
                {
                    xPCSignals = (MathWorks.xPCTarget.FrameWork.xPCSignals)target.Application.Signals;
                    xPCParameters = (MathWorks.xPCTarget.FrameWork.xPCParameters)target.Application.Parameters;
                }

                if (!target.IsConnected)
                {
                    target.Disconnect();
                }

                // The result comes from the framework's own connection state, not from whether
                // Connect returned without throwing.
                flgConnection = target.IsConnected;
            }
            catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
            {
                // Only xPCException is caught here; any other exception type reaches the caller.
                SmartFrameWork.Console.WriteLine("fail to connect xPC target!" + e.Message, "xPCTarget Error");
                flgConnection = false;
            }
            return flgConnection;
        }

        /// <summary>
        /// 断开与xPC目标机的连接
        /// </summary>
        public void DisconnectTarget()
        {
            // Disconnecting leaves the captured collections and the name caches as they are; only
            // StopModel clears them.
            if (IsConnected)
            {
                try
                {
                    target.Disconnect();  // 断开与目标机的连接
                }
                catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
                {
                    SmartFrameWork.Console.WriteLine("fail to Disconnect target!" + e.Message, "xPCTarget Error");
                }
            }
            else
            {
                SmartFrameWork.Console.WriteLine("xPCTarget not connected!", "xPCTarget Error");
            }
        }

        /// <summary>
        /// 加载应用程序到目标机
        /// </summary>
        /// <param name="appPath">应用程序路径</param>
        /// <returns>返回是否成功</returns>
        public bool LoadApp(string appPath)
        {
            bool result = false;
            // A missing connection throws instead of returning false, while a load that the
            // framework rejects with an xPCException returns false.
            if (IsConnected)
            {
                try
                {
                    target.Load(appPath);   // 将应用程序加载到目标机
                    result = true;
                }
                catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
                {
                    SmartFrameWork.Console.WriteLine("fail to Load Application!" + e.Message, "xPCTarget Error");
                    result = false;
                }
            }
            else
            {
                throw new Exception("xPCTarget not connected!");
            }
            return result;
        }

        /// <summary>
        /// 卸载目标机上的应用程序
        /// </summary>
        public void UnloadApp()
        {
            // Does nothing, and logs nothing, when there is no connection.
            if (IsConnected)
            {
                try
                {
                    target.Unload();  // 卸载目标机上的应用程序
                }
                catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
                {
                    SmartFrameWork.Console.WriteLine("fail to Unload Application!" + e.Message, "xPCTarget Error");
                }
            }
        }

        /// <summary>
        /// 启动目标机上加载的xPC Target模型。
        /// </summary>
        public void StartModel()
        {
            // Returns without action when no application is loaded or it is already running, so a
            // second call does not restart it.
            if (!IsLoaded || AppRunning)
            {
                return;
            }
            try
            {
                target.Application.Start();   // 开始运行实时应用程序
                // The collections are captured again after each start because StopModel sets them
                // to null.
                xPCSignals = (MathWorks.xPCTarget.FrameWork.xPCSignals)target.Application.Signals;
                xPCParameters = (MathWorks.xPCTarget.FrameWork.xPCParameters)target.Application.Parameters;
            }
            catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
            {
                SmartFrameWork.Console.WriteLine("fail to Start Model!" + e.Message, "xPCTarget Error");
            }
        }

        /// <summary>
        /// 停止当前主机系统模型的运行
        /// </summary>
        public void StopModel()
        {
            // Returns without action when nothing is running.
            if (!AppRunning)
            {
                return;
            }

            try
            {
                // If Stop throws, the lines after it are skipped, so the collections and caches
                // keep their current contents.
                target.Application.Stop();   // 停止当前主机系统模型的运行
                // Cleared on stop so the lookups and reads that test for null return their
                // defaults until the next start, which may be of another application.
                xPCSignals = null;
                xPCParameters = null;
                xPCSignalsDic.Clear();
                xPCParametersDic.Clear();
            }
            catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
            {
                SmartFrameWork.Console.WriteLine("fail to Stop Model!" + e.Message, "xPCTarget Error");
            }
        }
        #endregion

        #region xPClib specification
        /// <summary>
        /// xPClib能处理的目标信息
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public xPCTargetInfo TargetInfo
        {
            get { return targetInfo; }
            set
            {
                targetInfo = value;
                // Dereferences the new value to set its Engine back-reference, so the assigned
                // info must not be null.
                targetInfo.Engine = this;
            }
        }

        /// <summary>
        /// xPClib能处理的系统模型
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public xPCModel Model
        {
            get { return this.model; }
            set
            {
                // Only stores the model; the signal and parameter lists used by prepare and run
                // still come from the model passed to the constructor.
                this.model = value;
            }
        }

        /// <summary>
        /// 是否刷新xpC信号和参数中的值
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool Refresh
        {
            get { return refresh; }
            set { refresh = value; }
        }

        /// <summary>
        /// 控制xPC目标机的底层对象
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public MathWorks.xPCTarget.FrameWork.xPCTargetPC Target
        {
            get { return target; }
            // Replacing the target leaves the collections captured from the previous target in
            // place until the next connect or start.
            set { target = value; }
        }

        /// <summary>
        /// 是否连接了xPC目标机
        /// </summary>
        public bool IsConnected
        {
            // IsLoaded and AppRunning build on this value, so each of them queries the target
            // again on every read.
            get { return Target.IsConnected; }
        }

        /// <summary>
        /// xPC主机是否已经加载了模型
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                // The target reports the fixed placeholder name when no application is loaded; any
                // other name counts as loaded.
                return IsConnected && !Target.Application.Name.Equals(UnloadedApplicationName);
            }
        }

        /// <summary>
        /// 模型是否已经在运行
        /// </summary>
        public bool AppRunning
        {
            get
            {
                // Checks connection, then application name, then status, in that order, so
                // Application is only read once a connection exists.
                return IsLoaded && Target.Application.Status == MathWorks.xPCTarget.FrameWork.xPCAppStatus.AppRunning;
            }
        }

        /// <summary>
        /// 刷新信号的值
        /// </summary>
        /// <param name="signal">需要刷新值的信号</param>
        private void GetSignal(xPCSignal signal)
        {
            try
            {
                // When the application is not running, Value keeps its previous content; the read
                // itself goes by SigName through the cached lookup in GetSignalValue.
                if (AppRunning && signal != null && signal.Name != null)
                {
                    signal.Value = this.GetSignalValue(signal.SigName);
                }
            }
            catch (Exception ex)
            {
                // Exceptions of every type are caught and logged, so a failing signal does not
                // escape to the caller.
                if (signal != null)
                {
                    Logger.Error("xPCError: Get signal " + signal.Name + " failed...", ex);
                }
            }
        }

        /// <summary>
        /// 获取信号对象引用
        /// </summary>
        /// <param name="xpcsignal">xPC信号</param>
        /// <returns>信号对象引用</returns>
        public MathWorks.xPCTarget.FrameWork.xPCSignal GetXPCSignal(xPCSignal xpcsignal)
        {
            // Returns null when the application is not running, the collection is unset, or the
            // lookup throws an xPCException; this lookup by SigName is not stored in the signal
            // cache.
            if (AppRunning && xPCSignals != null)  // xPC目标机是否已设置
            {
                try
                {
                    MathWorks.xPCTarget.FrameWork.xPCSignal signal = (MathWorks.xPCTarget.FrameWork.xPCSignal)xPCSignals[xpcsignal.SigName];    // 获取指定名称的系统模型信号
                    return signal;
                }
                catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
                {
                    Logger.Error(xpcsignal.Name + " Signal by name failed...", e);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取参数ID
        /// </summary>
        /// <param name="parameter">xPC参数</param>
        /// <returns>参数ID</returns>
        private int GetParameterID(xPCParameter parameter)
        {
            // Returns 0 when the application is not running, the collection is unset, or the
            // lookup by block name and parameter name throws an xPCException.
            if (AppRunning && xPCParameters != null)    // xPC目标机是否已设置
            {
                try
                {
                    MathWorks.xPCTarget.FrameWork.xPCParameter p = (MathWorks.xPCTarget.FrameWork.xPCParameter)xPCParameters[parameter.BlkName, parameter.Name];
                    return p.ParameterId;
                }
                catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
                {
                    Logger.Error(parameter.Name + " Signal by name failed...", e);
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 刷新参数的值
        /// </summary>
        /// <param name="parameter">xPC参数</param>
        private void GetParameter(xPCParameter parameter)
        {
            try
            {
                // A one-element result is stored as a scalar double and a longer one as the whole
                // array; a null or empty result leaves Value unchanged. For example, {2.5} sets
                // Value to 2.5, and {1, 2} sets Value to that array.
                if (AppRunning && parameter != null && parameter.BlkName != null && parameter.Name != null)
                {
                    double[] value = this.GetParameterValue(parameter.BlkName, parameter.Name);
                    if (value != null && value.Length == 1)
                    {
                        parameter.Value = value[0];
                    }
                    else if (value != null && value.Length > 1)
                    {
                        parameter.Value = value;
                    }
                }
            }
            catch (Exception ex)
            {
                if (parameter != null)
                {
                    Logger.Error("xPCError: Get parameter " + parameter.Name + " failed...", ex);
                }
            }
        }

        /// <summary>
        /// 将参数值发送到xPC目标机
        /// </summary>
        /// <param name="parameter">xPC参数</param>
        private void SendParameterValue(xPCParameter parameter)
        {
            try
            {
                // Only one scalar is ever sent, wrapped in a one-element array as
                // SetParameterValue expects.
                double[] values = new double[1];
                if (parameter == null)
                {
                    return;
                }

                if (parameter.Value != null)
                {
                    // Value is turned into text and parsed as a double with the current culture,
                    // so an int 3 is sent as 3.0, while a value whose text is not a number, such
                    // as an array's type name, is not sent.
                    if (double.TryParse(parameter.Value.ToString(), out values[0])
                        && parameter.BlkName != null
                        && parameter.Name != null
                        && IsConnected)
                    {
                        SetParameterValue(parameter.BlkName, parameter.Name, values);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                if (parameter != null)
                {
                    Logger.Error("xPCError: Send value of " + parameter.Name + " failed...", ex);
                }
            }
        }
        #endregion

        #region BackgroundTaskImplement
        /// <summary>
        /// 开始任务线程
        /// </summary>
        public override void Start()
        {
            // A zero interval, or a missing target info, keeps the current Interval, which is the
            // constructor's 100 ms unless it was changed.
            if (this.targetInfo != null && this.targetInfo.Interval != 0)
            {
                this.Interval = targetInfo.Interval;
            }
            // 调用父类函数
            base.Start();
        }

        /// <summary>
        /// 线程预先启动执行的内容
        /// </summary>
        public override bool prepare()
        {
            try
            {
                if (target != null)
                {
                    // 将标量Signal放到xPClib的Dictionary中
                    xPClibSignalsDic.Clear();
                    // Only signals of width 1 are added, so wider signals are left out of the
                    // batch read in run. A failed lookup or a duplicate signal throws into the
                    // catch below, which leaves the dictionary partly filled, and prepare still
                    // returns true.
                    foreach (var signal in signals)
                    {
                        if (xPCSignals[signal.SigName].Width == 1)
                        {
                            xPClibSignalsDic.Add(signal, xPCSignals[signal.SigName].SignalId);
                        }
                    }
                    // 对所有参数与xPC机上的参数进行同步
                    foreach (var entry in parameters)
                    {
                        // Only parameters with a non-zero Reference are read back from the target
                        // before the task runs.
                        if (entry.Reference != 0)
                        {
                            GetParameter(entry);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex);
            }
            return true;
        }

        /// <summary>
        /// 线程执行的内容
        /// </summary>
        public override void run()
        {
            try
            {
                if (target != null)
                {
                    // 读所有信号
                    if (xPClibSignalsDic.Count > 0)
                    {
                        // One call reads every scalar signal by ID. The Keys and Values of a
                        // Dictionary enumerate in the same order, so the i-th value belongs to the
                        // i-th key. For example, keys A and B with IDs 7 and 9 give the array {7,
                        // 9}, and the two returned values go to A and then B.
                        double[] value = (double[])xPCSignals.GetSignalsValue(xPClibSignalsDic.Values.ToArray());  // 读取多路信号
                        for (int i = 0; i < value.Length; i++)
                        {
                            xPClibSignalsDic.Keys.ToArray()[i].Value = value[i];
                        }
                    }

                    // 发送所有已修改的参数
                    foreach (var entry in parameters)
                    {
                        if (entry.Dirty)  // 读取修改标志
                        {
                            // The flag is cleared before sending, and SendParameterValue logs its
                            // own failures, so a failed send is not retried unless the parameter
                            // is marked Dirty again.
                            entry.Dirty = false;
                            SendParameterValue(entry);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends only the current tick's work; it is logged and the next tick
                // starts over.
                this.Logger.Error(ex);
            }
        }
        #endregion

        #region Signal and Parameter Access
        /// <summary>
        /// 获取信号值
        /// </summary>
        /// <param name="name">信号名称</param>
        /// <returns>信号值</returns>
        public double GetSignalValue(string name)
        {
            // 0 is the result for every case where no value can be read: application not running,
            // null name, unset collection, or a failed lookup.
            double value = 0;
            if (!this.AppRunning
                || name == null
                || xPCSignals == null)
            {
                return 0;
            }
            try
            {
                MathWorks.xPCTarget.FrameWork.xPCSignal signal;
                // The first successful lookup of a name stores the framework object, and later
                // calls read it directly without searching the collection; StopModel empties this
                // cache.
                if (xPCSignalsDic.TryGetValue(name, out signal))
                {
                    value = signal.GetValue();
                }
                else
                {
                    signal = (MathWorks.xPCTarget.FrameWork.xPCSignal)xPCSignals[name];
                    xPCSignalsDic.Add(name, signal);
                    value = signal.GetValue();
                }
            }
            catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
            {
                Logger.Error(name + " Signal by name failed...", e);
                value = 0;
            }
            return value;
        }

        /// <summary>
        /// 设置xPCTarget参数值
        /// </summary>
        /// <param name="blkname">信号所属模块名称</param>
        /// <param name="name">参数名称</param>
        /// <param name="value">参数值</param>
        public void SetParameterValue(string blkname, string name, double[] value)
        {
            // Returns silently when nothing is running or any argument or the parameter collection
            // is missing, so the caller gets no sign that nothing was written.
            if (!IsLoaded || !AppRunning
                || blkname == null
                || name == null
                || xPCParameters == null
                || value == null)
            {
                return;
            }
            try
            {
                MathWorks.xPCTarget.FrameWork.xPCParameter parameter;
                xPCParameters.Refresh();
                // The cache key joins the block name and parameter name with a dot. For example,
                // block "Gain1" and parameter "Gain" give the key "Gain1.Gain".
                if (!xPCParametersDic.TryGetValue(string.Format("{0}.{1}", blkname, name), out parameter))
                {
                    parameter = (MathWorks.xPCTarget.FrameWork.xPCParameter)xPCParameters[blkname, name];
                    parameter.SetParamAsync(value);
                    // The object is cached only after SetParamAsync returns without throwing, so a
                    // failed first write is looked up again on the next call.
                    xPCParametersDic.Add(string.Format("{0}.{1}", blkname, name), parameter);
                }
                else
                {
                    parameter.SetParamAsync(value);
                }
            }
            catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
            {
                Logger.Error(name + "Signal failed...", e);
            }
        }

        /// <summary>
        /// 获取xPCTarget参数值
        /// </summary>
        /// <param name="blkname">信号所属模块名称</param>
        /// <param name="name">参数名称</param>
        /// <returns>xPCTarget参数值</returns>
        public double[] GetParameterValue(string blkname, string name)
        {
            // Unlike signals, parameter objects are looked up on every call and are not cached.
            if (xPCParameters == null || !AppRunning || blkname == null || name == null)
            {
                return null;
            }
            try
            {
                MathWorks.xPCTarget.FrameWork.xPCParameter parameter = (MathWorks.xPCTarget.FrameWork.xPCParameter)xPCParameters[blkname, name];
                return (double[])parameter.GetParam();
            }
            catch (MathWorks.xPCTarget.FrameWork.xPCException e)  // 追加异常处理
            {
                // Only xPCException is caught and turned into a null result; GetParameter, the
                // caller used in prepare, catches any other exception itself.
                Logger.Error(name + "Signal failed...", e);
            }
            return null;
        }
        #endregion
    }
}
