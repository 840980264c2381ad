// Stand-in for the SQLite4Unity3d plug-in: it is sqlite-net under another namespace, so this
// namespace is declared here and the project hands on to sqlite-net-pcl (namespace SQLite).
namespace SQLite4Unity3d
{
}
