using System;
using Evmeria.Core.Extensions;

namespace Evmeria.Core.Api
{
    public abstract class DataResponseBase
    {
        /// <summary>
        /// Sets the end date of the process.
        /// </summary>
        public void SetEndDate()
        {
            EndDateProcess = GetStringDate();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataResponseBase"/> class.
        /// </summary>
        public DataResponseBase()
        {
            StartDateProcess = GetStringDate();
        }

        /// <summary>
        /// Get the string date.
        /// </summary>
        /// <returns></returns>
        private string GetStringDate()
        {
            return $"{DateTime.Now.ToLongDateString()} {DateTime.Now.ToLongTimeString()}";
        }



        /// <summary>
        /// Gets a value indicating whether this instance has errors.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </value>
        public bool HasErrors => !Error.IsNullOrEmpty() || !ErrorDescription.IsNullOrEmpty();

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public string Error { get; set; }
        /// <summary>
        /// Gets or sets the error description.
        /// </summary>
        /// <value>
        /// The error description.
        /// </value>
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Gets or sets the start date process.
        /// </summary>
        /// <value>
        /// The start date time.
        /// </value>
        public string StartDateProcess { get; set; }
        /// <summary>
        /// Gets or sets the end date process.
        /// </summary>
        public string EndDateProcess { get; set; }
        /// <summary>
        /// Gets the client's remote ip address.
        /// </summary>
        public string RemoteIpAddress { get; set; }
    }
}
