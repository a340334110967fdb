/*
 * Two modes, Open and Closed; Open is 0 and therefore the default.
 */
namespace PrefabEvolution{

public enum PrefabHideMode
{
	Open,
	Closed
}

}
