// 가격 글자 색 : EventManager.Color_Grade 의 번호.
public enum TF_grade
{
	/// <summary>
	/// These values are used as grade numbers, so do not renumber them.
	/// </summary>
	grade_gray = 0,
	grade_normal = 1,
}
