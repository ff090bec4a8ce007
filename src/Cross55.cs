/*
 * Holds four operands, with the row results `ab` and `cd`, the column results `ac` and `bd`, and
 * their signs. It lays them out as answer slots in a box.
 */
using UnityEngine;

public class Cross55 {

	public int a;
	public int b;
	public int c;
	public int d;
	public int ab;
	public int cd;
	public int ac;
	public int bd;
	public string abSign;
	public string cdSign;
	public string acSign;
	public string bdSign;
	
	/// <summary>
	/// Operands, signs and "=" slots are created already answered, and the four results are left
	/// for the player. The ords form a row a(0), abSign(1), b(2), "="(3), ab(4) and a column a(0),
	/// acSign(5), c(10), "="(15), ac(20), in steps of five.
	/// </summary>
	public void CreateAnswerBoxes(Box box) {
		AnswerBox.CreateIntegersAnswerBoxes (box, 0, a, true);
		AnswerBox.CreateIntegersAnswerBoxes (box, 2, b, true);
		AnswerBox.CreateIntegersAnswerBoxes (box, 10, c, true);
		AnswerBox.CreateIntegersAnswerBoxes (box, 12, d, true);
		AnswerBox.CreateIntegersAnswerBoxes (box, 4, ab, false);
		AnswerBox.CreateStringPiece (box, 3, 0, "=", true);
		AnswerBox.CreateStringPiece (box, 13, 0, "=", true);
		AnswerBox.CreateStringPiece (box, 15, 0, "=", true);
		AnswerBox.CreateStringPiece (box, 17, 0, "=", true);
		AnswerBox.CreateIntegersAnswerBoxes (box, 14, cd, false);
		AnswerBox.CreateIntegersAnswerBoxes (box, 20, ac, false);
		AnswerBox.CreateIntegersAnswerBoxes (box, 22, bd, false);
		AnswerBox.CreateStringPiece (box, 1, 0, abSign, true);
		AnswerBox.CreateStringPiece (box, 11, 0, cdSign, true);
		AnswerBox.CreateStringPiece (box, 5, 0, acSign, true);
		AnswerBox.CreateStringPiece (box, 7, 0, bdSign, true);
	}
}
