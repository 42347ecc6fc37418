namespace Apex.PathFinding
{
    public enum PathingStatus
    {
        /// <summary>
        /// Running is 0, so a new result starts as running. Complete is the only success state.
        /// </summary>
        Running,
        Failed,                     //path is invalid, check the error status for the why
        Decayed,
        StartOutsideGrid,           //start of a path is outside the nav grid 
        EndOutsideGrid,
        NoRouteExists,             //route isn't possible
        /// <summary>
        /// The destination node is blocked!
        /// This happens when the destination is blocked and we can't find an island point to stand on.
        /// islands - cells surrounded by blocked cells on all sides
        /// </summary>
        DestinationBlocked,
        Complete
    } 
}
