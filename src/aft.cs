namespace CompilerGenerated
{
	public delegate void aft();
}
