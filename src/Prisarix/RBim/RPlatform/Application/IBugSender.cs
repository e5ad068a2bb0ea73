/*
 * Revit service that reports an exception, passing along an isCacheBug flag.
 */
using System;
using Prisarix.RBim.RPlatform.Application;

namespace Prisarix.RBim.RPlatform.Application {
    public interface IBugSender : IRevitService {
        void SendBug(Exception exception, bool isCacheBug);
    }
}
