// Replacement for Apex Path's NavLoadBalancer: the load balancers of the navigation parts; only scanners, which the game's AvoidScanner79 adds itself to.
namespace Apex.LoadBalancing
{
    /// <summary>The navigation load balancers.</summary>
    public static class NavLoadBalancer
    {
        private static readonly LoadBalancedQueue s_scanners = new LoadBalancedQueue(0.1f);

        /// <summary>The balancer of the units' neighbour scans.</summary>
        public static LoadBalancedQueue scanners
        {
            get { return s_scanners; }
        }
    }
}
