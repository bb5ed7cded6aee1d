using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// Entity for one WORHDTM row.
	/// </summary>
	public class WORHDTMEntity : EntityObject
	{
		private string _WO_NO = "";

		[AttributeMapping(TableName = "WORHDTM", ColumnName = "WO_NO")]
		public string WO_NO
		{
			get { return _WO_NO; }
			set { _WO_NO = value; }
		}
	}
}
