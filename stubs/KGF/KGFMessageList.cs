// Stand-in for the outside framework's message list, the type that KGFIValidator returns.
// Nothing in the game calls a member of it.
public class KGFMessageList
{
}
