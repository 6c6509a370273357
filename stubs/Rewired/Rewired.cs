// Stand-in for the Rewired input library's namespace: files name it, nothing in it is called yet.
namespace Rewired
{
}
