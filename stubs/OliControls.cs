// Stand-in for the outside control library Oli.Controls, which no package registry serves.
// SongListItem.cs imports its namespace and uses nothing of it, so only the namespace is declared.
namespace Oli.Controls
{
}
