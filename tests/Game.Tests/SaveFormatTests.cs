using System.Collections;
using Xunit;

public class SaveFormatTests
{
	[Fact]
	public void SjThenSjreadGivesTheTableBack()
	{
		Hashtable table = new Hashtable { { "name", "Ann|fhero_02" }, { "num", "0" } };
		UnityScript.Lang.Array read = Global.sjread(Global.sj(table));
		Assert.Equal(1, read.length);
		Assert.Equal("Ann|fhero_02", ((Hashtable)read[0])["name"]);
		Assert.Equal("0", ((Hashtable)read[0])["num"]);
		Assert.Equal(2, Global.sjread(Global.sjplus(table) + Global.sjplus(table)).length);
	}
}
