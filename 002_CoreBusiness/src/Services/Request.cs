/*
 * Runs a request and always returns a response: Process creates a TResponse, whose Ok starts true,
 * and lets the subclass's FillResponse fill it. Any exception becomes Ok false with its message in
 * Msg, and fields set before the throw stay set.
 */
using System;

namespace Core.Business.Services
{
    public abstract class Request<TResponse> where TResponse : Response, new()
    {
        public TResponse Process()
        {
            var response = new TResponse();

            try
            {
                FillResponse(response);
            }
            catch (Exception ex)
            {
                response.Ok = false;
                response.Msg = ex.Message;
            }

            return response;
        }

        protected abstract void FillResponse(TResponse response);

        public string UserName { get; set; }

        public string Password { get; set; }

        public int CompanyId { get; set; }
    }
    public abstract class Response
    {
        public string Msg { get; set; }

        public bool Ok { get; set; } = true;
    }
}
