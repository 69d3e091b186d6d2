// The Prime31 plugins' namespace: the scripts import it and use nothing from it.
namespace Prime31
{
	static class Placeholder { }
}
