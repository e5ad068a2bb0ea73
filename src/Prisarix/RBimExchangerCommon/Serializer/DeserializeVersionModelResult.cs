/*
 * Holds the outcome of one deserialize call, which is fixed at construction: a status, the version
 * read, and a model or exception where present.
 */
using System;
using Prisarix.RBimExchangerCommon.Interfaces;

namespace Prisarix.RBimExchangerCommon.Serializer
{
    public sealed class DeserializeVersionModelResult<TModel>
        where  TModel:class,IVersionModel
    {

        public DeserializeVersionModelResult(DeserializeResultStatus status, int versionId,TModel model, Exception exception)
        {
            Status = status;
            Model = model;
            Exception = exception;
            VersionId = versionId;
        }

        public DeserializeResultStatus Status { get; }

        /// <summary>
        /// Zero for cancellation, parse and identifier failures; otherwise the version read from
        /// the text.
        /// </summary>
        public int VersionId { get; }

        public TModel Model { get; }

        public Exception Exception { get; }

    }


}
