/*
 * Contract for queuing path requests, with or without an integer priority; implementors must also
 * implement IDisposable.
 */
using System;
using Apex.DataStructures;
using Apex.LoadBalancing;
using Apex.Services;
using UnityEngine;
using Priority_Queue;

namespace Apex.PathFinding
{
    public interface IPathService : IDisposable
    {
        void QueueRequest(IPathRequest request);
        void QueueRequest(IPathRequest request, int priority);
    }
}
