// Stand-in for the client's request layer (PELVORIO.Wpf.Core.Sdk, PELVORIO.Wpf.Core.Threading): requests go
// in process to the settlement node service replacement (NodeService/).
using PELVORIO.NodeService;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using System;
using TORREBEX.Communication;

namespace PELVORIO.Wpf.Core.Sdk
{
    public interface IResponse
    {
        void Parser(IT2UnPacker unpacker);
        void Parser(object info);
    }

    /// <summary>
    /// A service error: its message and where it arose.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(string message, string errorPath) : base(message)
        {
            ErrorPath = errorPath;
        }

        public string ErrorPath { get; }
    }

    public class ApiHandler
    {
        public ApiHandler(SettlementNodeService service)
        {
            Service = service;
        }

        public SettlementNodeService Service { get; }

        /// <summary>
        /// Packs the request, has the node named by TargetSystemId run it and gives each reply
        /// row to the response. The call runs in process, so the timeout is not waited on.
        /// </summary>
        public TResponse Execute<TResponse>(object request, uint timeOut) where TResponse : IResponse, new()
        {
            var funcRequest = (SettNodeFuncTransferRequest)request;
            var packer = new T2Packer();
            funcRequest.Pack(packer);
            var response = new TResponse();
            foreach (var row in Service.Call(funcRequest.TargetSystemId, funcRequest.MenuId, funcRequest.RealFuncId, funcRequest.RealFuncName, packer.Fields))
            {
                response.Parser(new T2UnPacker(row));
            }
            return response;
        }
    }
}

namespace PELVORIO.Wpf.Core.Threading
{
    public class WorkResult<TResult>
    {
        public bool IsError { get; set; }
        public TResult Result { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorPath { get; set; }
    }

    public interface IWorkCommand<TRequest, TResult>
    {
        void ExecuteSync(TRequest request, Action<WorkResult<TResult>> callBack);
    }

    public class WorkCommand<TRequest, TResult> : IWorkCommand<TRequest, TResult>
    {
        private readonly Func<TRequest, TResult> work;

        public WorkCommand(Func<TRequest, TResult> work)
        {
            this.work = work;
        }

        /// <summary>
        /// Runs the work on the calling thread and calls back once, with the result or the error.
        /// </summary>
        public void ExecuteSync(TRequest request, Action<WorkResult<TResult>> callBack)
        {
            var result = new WorkResult<TResult>();
            try
            {
                result.Result = work(request);
            }
            catch (Exception ex)
            {
                result.IsError = true;
                result.ErrorMessage = ex.Message;
                result.ErrorPath = (ex as Sdk.ApiException)?.ErrorPath ?? ex.TargetSite?.ToString();
            }
            callBack(result);
        }
    }
}
