// Stand-in for the ironSource SDK's error, the type of the show-failed event.
public class IronSourceError
{
}
