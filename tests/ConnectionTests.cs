using UnityEngine;
using Xunit;

public class ConnectionTests {
	[Fact]
	public void FindServers_ListsEachByNameAndAddress_DropsOneThatStops_FollowsARename() {
		using (App app = new App()) {
			MouseServer one = app.Server("PC One", 2), two = app.Server("PC Two", 3);
			string entry = "/Canvas/ServerList/TouchArea/";
			Assert.True(app.Shows(entry + one.id + "/pc_name: PC One"));
			string screen = app.Do("show");
			Assert.Contains(entry + one.id + "/ip_address: 127.0.0.2", screen);
			Assert.Contains(entry + two.id + "/pc_name: PC Two", screen);

			two.name = "PC Renamed";
			Assert.True(app.Shows(entry + two.id + "/pc_name: PC Renamed"));
			one.Stop();
			Assert.True(app.RunUntil(() => !app.Do("show").Contains(one.id), 20));
		}
	}
}
