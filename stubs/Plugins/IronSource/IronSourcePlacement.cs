// Stand-in for the ironSource SDK's placement, passed with the rewarded event.
public class IronSourcePlacement
{
}
