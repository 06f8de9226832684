/*
 * Guild post codes; ordinary members are 9, so 2 to 8 are unnamed.
 */
namespace dataprotocol
{
public enum GuildPostType { Unknown=0, Chairman=1, OrdMember=9 };
}
