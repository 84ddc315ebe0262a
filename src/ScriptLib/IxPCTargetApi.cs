/*
 * Declares the XML-RPC contract for a remote target: each method is bound by XmlRpcMethod to its
 * wire name, and the lifecycle calls take a name and return a success flag.
 */
using CookComputing.XmlRpc;
using SmartFrameWork;

namespace ScriptLib
{
    /// <summary>
    /// 目标机远程调用接口
    /// </summary>
    public interface IxPCTargetApi : IService
    {
        [XmlRpcMethod("connect")]
        bool Connect(string name);

        [XmlRpcMethod("disconnect")]
        bool DisConnect(string name);

        [XmlRpcMethod("download")]
        bool Download(string name);

        [XmlRpcMethod("unload")]
        bool Unload(string name);

        [XmlRpcMethod("start")]
        bool Start(string name);

        [XmlRpcMethod("stop")]
        bool Stop(string name);

        /// <summary>
        /// Signal values come back untyped, so callers must cast to whatever XML-RPC type the
        /// remote side sends.
        /// </summary>
        [XmlRpcMethod("getSignalValue")]
        object GetSignalValue(string signal);

        [XmlRpcMethod("setParameterValue")]
        void SetParameterValue(string Parameter, object sigValue);
    }
}
