/*
 * Wraps a failed HttpResponseMessage, with optional body text, as an exception. Status code,
 * method, request URI and operation id are read from the stored response each time they are
 * accessed. The message is composed from the status code plus localized descriptions.
 */
using ZenlaNia.Azure;
using ZenlaNia.Resources;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace ZenlaNia.Azure
{
    public class CitaviWebApiException : Exception
    {
        public HttpStatusCode StatusCode => Response.StatusCode;
        /// <summary>
        /// Builds "HTTP code (reason)" and, for known codes, appends a matching localized
        /// description; for example, a 404 whose reason phrase is Not Found gives "HTTP 404 (Not
        /// Found) - " followed by Strings.HttpError_NotFound.
        /// </summary>
        public override string Message
        {
            get
            {
                try
                {
                    int statusCode = (int)Response.StatusCode;
                    // Without a reason phrase the enum name stands in, or the bare number when the
                    // code has no named enum member.
                    string errorMessage = $"HTTP {statusCode} ({Response.ReasonPhrase ?? Response.StatusCode.ToString()})";

                    switch(Response.StatusCode)
                    {
                        case HttpStatusCode.BadRequest:
                            errorMessage += $" - {Strings.HttpError_BadRequest}";
                            break;

                        case HttpStatusCode.Unauthorized:
                            errorMessage += $" - {Strings.HttpError_Unauthorized}";
                            break;

                        case HttpStatusCode.Forbidden:
                            errorMessage += $" - {Strings.HttpError_Forbidden}";
                            break;

                        case HttpStatusCode.NotFound:
                            errorMessage += $" - {Strings.HttpError_NotFound}";
                            break;

                        case HttpStatusCode.RequestTimeout:
                            errorMessage += $" - {Strings.HttpError_RequestTimeout}";
                            break;

                        case HttpStatusCode.Conflict:
                            errorMessage += $" - {Strings.HttpError_Conflict}";
                            break;

                        case HttpStatusCode.RequestEntityTooLarge:
                            errorMessage += $" - {Strings.HttpError_RequestEntityTooLarge}";
                            break;

                        case HttpStatusCode.InternalServerError:
                            errorMessage += $" - {Strings.HttpError_InternalServerError}";
                            break;

                        case HttpStatusCode.BadGateway:
                            errorMessage += $" - {Strings.HttpError_BadGateway}";
                            break;

                        case HttpStatusCode.ServiceUnavailable:
                            errorMessage += $" - {Strings.HttpError_ServiceUnavailable}";
                            break;

                        case HttpStatusCode.GatewayTimeout:
                            errorMessage += $" - {Strings.HttpError_GatewayTimeout}";
                            break;

                        // Other codes fall back by range: 429 gets the generic client-error text,
                        // 507 the generic server-error text, and anything below 400 gets no suffix
                        // at all.
                        default:
                            if (statusCode >= 400 && statusCode < 500)
                                errorMessage += $" - {Strings.HttpError_ClientError}";
                            else if (statusCode >= 500)
                                errorMessage += $" - {Strings.HttpError_ServerError}";

                            break;
                    }

                    return errorMessage;
                }
                catch
                {
                    return Strings.WebApiRequestFailedMessage;
                }
            }
        }

        /// <summary>
        /// Method, OperationId and RequestUri all read Response.RequestMessage, so they need the
        /// response to still reference its request.
        /// </summary>
        public HttpMethod Method => Response.RequestMessage.Method;
        /// <summary>
        /// HttpHeaders.GetValues throws InvalidOperationException when the request has no
        /// OperationId header, so this property throws rather than returning null in that case.
        /// </summary>
        public string OperationId => Response.RequestMessage.Headers.GetValues("OperationId").FirstOrDefault();
        public HttpResponseMessage Response { get; private set; }
        public string ResponseContent { get; private set; }
        public string RequestUri => Response.RequestMessage.RequestUri.ToString();

        public CitaviWebApiException(HttpResponseMessage response, string responseContent = null)
        {
            // Rejecting a null response here is what lets every derived property dereference
            // Response without checks.
            this.Response = response ?? throw new ArgumentNullException(nameof(response));
            this.ResponseContent = responseContent;
        }
    }
}
