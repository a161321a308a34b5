using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class save_data_tests
{
	static save_load_script Started(string folder)
	{
		var obj = new GameObject("save_load_master");
		var save = obj.AddComponent<save_load_script>();
		save.file_name = "save.dat";
		Application.dataPath = folder;
		Host.Frame();
		return save;
	}

	[Fact]
	public void A_second_script_on_the_same_file_reads_back_what_the_first_saved()
	{
		Host.Reset();
		string folder = Directory.CreateTempSubdirectory().FullName;
		save_load_script first = Started(folder);
		Assert.True(first.is_activ);
		Assert.True(first.SaveInt("HEIGHT_SCOER", 1200));
		Assert.True(first.SaveFloat("BOSS_TIME", 42.5f));
		Assert.True(first.SaveString("NAME", "pw"));
		Assert.False(first.SaveInt("end-of-int", 1));

		Host.Reset();
		save_load_script second = Started(folder);
		Assert.Equal(1200, second.LoadDeta("HEIGHT_SCOER"));
		Assert.Equal(42.5f, second.LoadDeta("BOSS_TIME"));
		Assert.Equal("pw", second.LoadDeta("NAME"));
	}
}
