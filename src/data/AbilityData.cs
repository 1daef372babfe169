/*
 * Skill record: a name and the icon index that DrawAbilityIcon uses.
 */
namespace data
{
	// 技能のデータ
	public class AbilityData
	{
		public string name_;
		public int icon_;
	}
}
