/*
 * A Unity MonoBehaviour that keeps a set of float, double, int, string and bool values and
 * rewrites them through thirty public UpdateStep methods. Each step uses assignments, arithmetic,
 * string concatenation, string.Format and conditional flag toggles. Several properties wrap
 * private fields: Ratio, Speed, Score, LevelIndex, IsEnabled, IsActive and Label. Writing through
 * either the property or its field changes the same value. No step calls another; they share state
 * only through fields, so every result depends on which steps ran earlier and in what order.
 */
using UnityEngine;

public class UpdateSteps : MonoBehaviour {
	/// <summary>
	/// Public fields like this one are serialized by Unity, so their starting values come from the
	/// Inspector. Private fields start at their defaults: null strings, zero numbers and false
	/// flags.
	/// </summary>
	public string formatText;
	public float scaleValue;
	string cachedText;
	float baseOffset;
	public string headerText;
	string resultText;
	public float stepValue;
	bool isReady;
	public string labelText;
	float speed;
	public float limitValue;
	string titleText;
	public float deltaValue;
	double totalA;
	int levelIndex;
	int scoreValue;
	double totalB;
	string prefixText;
	public float factorValue;
	public float weightValue;
	public int counter;
	bool isActive;
	bool isEnabled;
	int tempCount;
	float ratio;
	float offsetValue;
	string suffixText;
	double totalC;
	public int divisor;
	string bodyText;

	/// <summary>
	/// Auto-properties like this one have no initializer, so they read 0 until some step assigns
	/// them.
	/// </summary>
	public int Multiplier { get ; set ; }

	/// <summary>
	/// Ratio and ratio are one value; a write through either name is seen by reads through both.
	/// </summary>
	public float Ratio { get { return ratio; } set { ratio = value; } }

	public int BonusCount { get ; set ; }

	public int BaseCount { get ; set ; }

	public bool IsEnabled { get { return isEnabled; } set { isEnabled = value; } }

	public int Accumulator { get ; set ; }

	public int StepCount { get ; set ; }

	public int Score { get { return scoreValue; } set { scoreValue = value; } }

	public int Difference { get ; set ; }

	public bool IsActive { get { return isActive; } set { isActive = value; } }

	public int Capacity { get ; set ; }

	/// <summary>
	/// Label reads and writes the public labelText field, so an Inspector value for labelText is
	/// what Label first returns.
	/// </summary>
	public string Label { get { return labelText; } set { labelText = value; } }

	public int ItemCount { get ; set ; }

	public int LoopCount { get ; set ; }

	public int SourceCount { get ; set ; }

	public int Quotient { get ; set ; }

	public int SumValue { get ; set ; }

	public float Speed { get { return speed; } set { speed = value; } }

	public int Remaining { get ; set ; }

	public int Share { get ; set ; }

	public int Total { get ; set ; }

	public int Balance { get ; set ; }

	public int Increment { get ; set ; }

	public int Gap { get ; set ; }

	public int Snapshot { get ; set ; }

	public int LevelIndex { get { return levelIndex; } set { levelIndex = value; } }

	public int Doubled { get ; set ; }

	public int Iterations { get ; set ; }

	public int RepeatCount { get ; set ; }

	public int Combined { get ; set ; }

	public void UpdateStep01() {
		Accumulator = 21140;
		levelIndex = 61881;
		LoopCount = 76856;
		prefixText = prefixText;
		headerText = prefixText;
		totalC = totalB;
		totalA = totalB;
		offsetValue = stepValue;
		speed = stepValue;
		Balance = Remaining;
		ItemCount = Remaining;
		deltaValue = limitValue;
		baseOffset = limitValue;
		// Gap is computed from Score before the next line replaces Score. For example, Balance 10,
		// Score 3 and StepCount 4 give Gap 7 and then Score 6.
		Gap = Balance - Score;
		Score = Balance - StepCount;
		// String + treats a null operand as empty, so a null prefixText or resultText still yields
		// a string.
		headerText = prefixText + resultText;
		// Int multiplication wraps silently on overflow unless the build uses checked arithmetic.
		scoreValue = Accumulator * Quotient;
	}

	public void UpdateStep02() {
		// isReady survives only if isEnabled is also true, so this line can clear it but never set
		// it.
		isReady = isEnabled && isReady;
		limitValue = weightValue - baseOffset;
		scaleValue = speed - speed;
		// Because Label writes labelText, this prefixes labelText with formatText.
		Label = formatText + labelText;
		divisor = SourceCount;
		RepeatCount = SourceCount;
		// Double division does not throw: a nonzero value divided by 0 gives ±Infinity, 0/0 gives
		// NaN, and NaN then spreads through later sums.
		totalC = totalC / totalA;
		totalB = 5794d;
		totalB = 1648d;
		totalC = 5183d;
		labelText = resultText + bodyText;
		formatText = suffixText + bodyText;
		Balance = Iterations - scoreValue;
	}

	public void UpdateStep03() {
		// string.Format throws if formatText is null or has a placeholder above {0}, since
		// labelText is the only argument. A null argument formats as empty.
		cachedText = string.Format(formatText, labelText);
		totalB = totalA / totalC;
		speed = baseOffset + speed;
		isEnabled = isReady || IsActive;
		totalA = totalA;
		totalC = totalA;
		weightValue = ratio * deltaValue;
		suffixText = bodyText + prefixText;
		// IsEnabled was recomputed a few lines above, so the toggle depends on isReady or IsActive
		// at that moment.
		if (IsEnabled) { isActive = !isActive; }
		factorValue = ratio - factorValue;
		stepValue = speed - limitValue;
	}

	public void UpdateStep04() {
		totalB = totalA + totalA;
		weightValue = limitValue;
		deltaValue = limitValue;
		scaleValue = scaleValue * speed;
		deltaValue = deltaValue - deltaValue;
		weightValue = ratio / scaleValue;
		resultText = string.Format(headerText, Label);
		scaleValue = deltaValue * factorValue;
		totalC = totalC + totalB;
		totalB = totalA / totalB;
		// Int division truncates toward zero (7/2 is 3, -7/2 is -3) and throws
		// DivideByZeroException when divisor is 0.
		Share = Increment / divisor;
	}

	public void UpdateStep05() {
		Score = SumValue;
		levelIndex = SumValue;
		Total = SourceCount + ItemCount;
		Label = bodyText + formatText;
		Speed = offsetValue + ratio;
		speed = stepValue;
		stepValue = stepValue;
		// Clearing isReady only when both flags are true leaves it equal to isReady && !isEnabled.
		if (isReady && isEnabled) { isReady = !isReady; }
		formatText = Label;
		suffixText = Label;
		Ratio = Ratio / weightValue;
		isEnabled = IsEnabled || isEnabled;
		// Speed reads speed, which was set to stepValue above, so this is stepValue divided by the
		// Ratio just computed.
		factorValue = Speed / Ratio;
	}

	public void UpdateStep06() {
		totalB = totalA + totalA;
		scaleValue = Ratio - ratio;
		titleText = string.Format(Label, formatText);
		labelText = string.Format(suffixText, cachedText);
		totalC = totalA;
		totalA = totalA;
		isActive = IsActive && isReady;
		// This uses isActive as just rewritten by the previous line, so swapping the two lines
		// changes the outcome.
		IsActive = isEnabled && IsActive;
		weightValue = baseOffset;
		speed = baseOffset;
		ratio = speed / Speed;
		totalC = 2768d;
		totalC = 1568d;
		totalB = 9246d;
	}

	public void UpdateStep07() {
		totalA = totalC - totalA;
		scaleValue = 5724f;
		ratio = 6400f;
		baseOffset = 1576f;
		// Each pass bumps Increment and then adds it. Starting from Increment 0 with Iterations 3,
		// Accumulator gains 1+2+3 = 6; zero or negative Iterations runs no passes.
		for (int i = 0; i < Iterations; i++) { Increment++; Accumulator += Increment; }
		stepValue = 5444f;
		deltaValue = 908f;
		baseOffset = 3077f;
		speed = weightValue;
		offsetValue = weightValue;
		totalC = totalB;
		totalA = totalB;
		totalB = totalB * totalB;
		Label = string.Format(prefixText, bodyText);
		if (isReady || IsActive) { IsActive = !IsActive; }
		IsActive = isActive || isActive;
	}

	public void UpdateStep08() {
		titleText = resultText;
		formatText = resultText;
		if (IsActive && IsEnabled) { IsActive = !IsActive; }
		deltaValue = 1069f;
		Ratio = 8372f;
		Ratio = 5311f;
		// cachedText serves as the format string here; while it is still null from startup,
		// string.Format throws.
		titleText = string.Format(cachedText, Label);
		Gap = Remaining - Gap;
		if (isEnabled || isActive) { isActive = !isActive; }
		resultText = bodyText + formatText;
		totalA = totalC + totalC;
		totalC = 801d;
		totalB = 2810d;
		totalA = 9244d;
		totalA = totalC - totalA;
	}

	public void UpdateStep09() {
		// Dividing totalB by itself gives 1 for any finite nonzero value and NaN for 0, ±Infinity
		// or NaN.
		totalB = totalB / totalB;
		Balance = StepCount - counter;
		deltaValue = limitValue + speed;
		Combined = Quotient + BonusCount;
		resultText = suffixText;
		cachedText = suffixText;
		bodyText = cachedText + bodyText;
		isActive = IsEnabled || IsEnabled;
		totalB = totalC;
		totalB = totalC;
		totalA = totalC / totalC;
		if (IsEnabled && isActive) { isActive = !isActive; }
	}

	public void UpdateStep10() {
		labelText = headerText + resultText;
		Snapshot = Total;
		ItemCount = Total;
		ratio = scaleValue / baseOffset;
		ratio = offsetValue / stepValue;
		titleText = labelText + cachedText;
		weightValue = 3098f;
		Ratio = 829f;
		limitValue = 860f;
		Ratio = offsetValue - baseOffset;
		speed = Ratio - factorValue;
		// SourceCount reads Total before the next line overwrites it with counter.
		SourceCount = Multiplier + Total;
		Total = counter;
		divisor = counter;
	}

	public void UpdateStep11() {
		Label = string.Format(cachedText, suffixText);
		totalC = totalA * totalC;
		bodyText = labelText;
		bodyText = labelText;
		totalA = 6003d;
		totalC = 6540d;
		totalA = 2304d;
		deltaValue = weightValue;
		weightValue = weightValue;
		stepValue = deltaValue;
		stepValue = deltaValue;
		tempCount = Gap + Accumulator;
		Iterations = Balance - BonusCount;
		totalA = totalB * totalC;
		factorValue = limitValue * stepValue;
	}

	public void UpdateStep12() {
		totalA = totalB * totalA;
		Doubled = StepCount + BaseCount;
		Speed = weightValue / limitValue;
		resultText = string.Format(titleText, formatText);
		totalA = totalA + totalA;
		totalA = 5896d;
		totalC = 309d;
		totalA = 310d;
		// IsEnabled || IsEnabled is just IsEnabled, so the flag always ends this line false.
		if (IsEnabled || IsEnabled) { IsEnabled = !IsEnabled; }
		// isEnabled is false after the line above, so isActive becomes true whenever isReady
		// holds.
		if (isReady) { isActive = !isEnabled; }
		scaleValue = ratio;
		scaleValue = ratio;
		deltaValue = 232f;
		speed = 3065f;
		ratio = 1876f;
	}

	public void UpdateStep13() {
		Ratio = ratio * factorValue;
		if (isReady || isEnabled) { isEnabled = !isEnabled; }
		factorValue = weightValue * Ratio;
		cachedText = labelText;
		headerText = labelText;
		formatText = titleText + labelText;
		labelText = string.Format(cachedText, cachedText);
		// Each pass maps StepCount s to 2s+2, so starting at 0 it runs 2, 6, 14 for Total 1, 2, 3.
		// Growth is exponential and the value wraps past int range after about thirty passes.
		for (int i = 0; i < Total; i++) { StepCount++; StepCount += StepCount; }
		deltaValue = factorValue + Ratio;
		Ratio = Speed - weightValue;
		labelText = Label + prefixText;
	}

	public void UpdateStep14() {
		// counter is re-seeded here, so the loop below adds a sequence that starts one past
		// Increment plus StepCount.
		counter = Increment + StepCount;
		labelText = string.Format(titleText, cachedText);
		cachedText = resultText;
		bodyText = resultText;
		speed = 9973f;
		Speed = 6507f;
		factorValue = 4794f;
		Ratio = 8995f;
		speed = 9393f;
		factorValue = 4448f;
		Quotient = 4294;
		Share = 65384;
		Accumulator = 30686;
		totalB = totalB + totalB;
		// With counter c and RepeatCount 3, SumValue gains (c+1)+(c+2)+(c+3) and counter ends at
		// c+3.
		for (int i = 0; i < RepeatCount; i++) { counter++; SumValue += counter; }
		IsEnabled = IsActive || isActive;
		totalB = totalB;
		totalC = totalB;
	}

	public void UpdateStep15() {
		if (isEnabled) { isActive = !isReady; }
		Difference = Capacity - BaseCount;
		factorValue = baseOffset - Ratio;
		counter = Capacity + scoreValue;
		titleText = formatText;
		Label = formatText;
		totalB = totalA;
		totalB = totalA;
		totalC = totalB / totalC;
		speed = limitValue + ratio;
		Speed = Speed * stepValue;
		isEnabled = IsEnabled && isActive;
	}

	public void UpdateStep16() {
		totalA = totalA / totalC;
		tempCount = Remaining - divisor;
		isActive = isReady || IsEnabled;
		suffixText = resultText + titleText;
		totalC = 9705d;
		totalA = 3541d;
		totalB = 7654d;
		IsEnabled = isEnabled && IsEnabled;
		IsEnabled = IsEnabled || IsEnabled;
		stepValue = weightValue * Ratio;
		Accumulator = 6458;
		Total = 55118;
		Total = 26529;
		isReady = IsActive && isReady;
	}

	public void UpdateStep17() {
		stepValue = Speed;
		limitValue = Speed;
		LoopCount = 88489;
		StepCount = 37034;
		Total = 507;
		totalB = totalC + totalA;
		// Multiplier is both divisor and target. It reads 0 until a step such as 19 assigns it,
		// and then the division throws. For example, BaseCount 10 and Multiplier 3 give 3.
		Multiplier = BaseCount / Multiplier;
		if (IsActive) { isEnabled = !isReady; }
		totalC = totalB;
		totalC = totalB;
		SumValue = ItemCount * divisor;
		formatText = resultText;
		resultText = resultText;
		suffixText = string.Format(Label, titleText);
		cachedText = prefixText + titleText;
	}

	public void UpdateStep18() {
		levelIndex = ItemCount;
		Doubled = ItemCount;
		Total = BaseCount + Quotient;
		totalB = 2822d;
		totalB = 6789d;
		totalA = 2367d;
		isReady = isActive && IsEnabled;
		if (IsEnabled) { isActive = !isActive; }
		resultText = titleText + headerText;
		totalA = totalC + totalC;
		IsActive = IsActive || isReady;
		totalA = totalC;
		totalC = totalC;
		scaleValue = baseOffset / Speed;
	}

	public void UpdateStep19() {
		// divisor is the public int field, so its Inspector value or the latest step 02 or 10
		// decides whether this throws.
		Increment = Combined / divisor;
		Multiplier = LevelIndex * ItemCount;
		totalC = totalC + totalC;
		Ratio = 1045f;
		Ratio = 9917f;
		Ratio = 6228f;
		resultText = string.Format(formatText, Label);
		LoopCount = LevelIndex * RepeatCount;
		totalA = totalB - totalA;
		// LoopCount was just recomputed from LevelIndex and RepeatCount, and Combined of 0 makes
		// this int division throw.
		Score = LoopCount / Combined;
		totalA = totalA * totalC;
		speed = ratio * limitValue;
	}

	public void UpdateStep20() {
		isEnabled = isReady || isReady;
		totalC = totalA;
		totalB = totalA;
		weightValue = factorValue + Speed;
		resultText = string.Format(suffixText, formatText);
		headerText = cachedText + bodyText;
		isEnabled = isEnabled || isReady;
		totalB = totalB * totalB;
		stepValue = scaleValue * deltaValue;
		BonusCount = Combined;
		Doubled = Combined;
		totalC = totalB - totalA;
	}

	public void UpdateStep21() {
		factorValue = baseOffset * offsetValue;
		factorValue = scaleValue * factorValue;
		formatText = string.Format(Label, prefixText);
		totalC = 2202d;
		totalA = 9115d;
		totalB = 9633d;
		// Same 2d+2 recurrence as the StepCount loop in step 13, driven by LoopCount, which
		// earlier steps may set in the tens of thousands.
		for (int i = 0; i < LoopCount; i++) { Doubled++; Doubled += Doubled; }
		resultText = headerText + resultText;
		totalA = totalB * totalB;
		IsActive = isActive && isReady;
		totalC = 6070d;
		totalA = 9286d;
		totalB = 722d;
		scoreValue = Share * BonusCount;
	}

	public void UpdateStep22() {
		IsActive = IsActive || IsEnabled;
		totalC = 9827d;
		totalB = 9231d;
		totalC = 4042d;
		totalA = totalA;
		totalC = totalA;
		Ratio = limitValue - Ratio;
		speed = stepValue;
		factorValue = stepValue;
		Ratio = factorValue;
		scaleValue = factorValue;
		// Int division; a StepCount of 0 throws, and the quotient truncates toward zero.
		Quotient = SumValue / StepCount;
		Ratio = Speed + Ratio;
		labelText = cachedText;
		titleText = cachedText;
		resultText = string.Format(prefixText, formatText);
	}

	public void UpdateStep23() {
		stepValue = 7333f;
		scaleValue = 927f;
		speed = 6024f;
		Label = bodyText;
		cachedText = bodyText;
		StepCount = Quotient - SumValue;
		Iterations = SumValue - LoopCount;
		formatText = string.Format(prefixText, labelText);
		scoreValue = Accumulator * divisor;
		totalB = totalC * totalB;
		// resultText is both format and target, so the placeholders inside it decide whether
		// labelText is inserted.
		resultText = string.Format(resultText, labelText);
		limitValue = 1998f;
		factorValue = 4917f;
		Ratio = 7569f;
		totalC = totalB * totalA;
	}

	public void UpdateStep24() {
		totalA = totalB * totalB;
		isReady = isReady && isActive;
		// After the line above, isReady can only be true if isActive was, and this toggle flips it
		// whenever isEnabled is set.
		if (isEnabled || isReady) { isReady = !isReady; }
		Label = resultText + headerText;
		Remaining = Remaining - Iterations;
		totalC = totalA - totalA;
		// totalC is 0 or NaN after the line above, so this gives ±Infinity or NaN rather than an
		// exception.
		totalC = totalB / totalC;
		// cachedText formats itself with resultText as {0}, so each run can nest more text into
		// it.
		cachedText = string.Format(cachedText, resultText);
		offsetValue = factorValue + ratio;
		speed = weightValue - Ratio;
	}

	public void UpdateStep25() {
		// IsActive and isActive are the same flag, so this clears it whenever it was set; the flag
		// always ends false.
		if (IsActive && isActive) { IsActive = !IsActive; }
		totalB = totalB - totalA;
		totalA = totalC;
		totalB = totalC;
		totalA = totalC;
		totalA = totalC;
		totalC = totalB + totalC;
		offsetValue = 2566f;
		stepValue = 8112f;
		Ratio = 6274f;
		totalB = totalA - totalB;
		ratio = scaleValue / weightValue;
		weightValue = baseOffset - deltaValue;
		Accumulator = 18863;
		scoreValue = 73072;
		tempCount = 13160;
	}

	public void UpdateStep26() {
		titleText = cachedText;
		Label = cachedText;
		Speed = Ratio + baseOffset;
		if (isActive) { isReady = !isReady; }
		totalA = totalC;
		totalB = totalC;
		if (isActive && IsEnabled) { IsEnabled = !IsEnabled; }
		// This reads isReady as possibly toggled above and IsEnabled as possibly toggled by the
		// previous line, so the order of the three conditionals matters.
		if (isReady && IsActive) { IsEnabled = !IsEnabled; }
		ratio = weightValue * Ratio;
		Combined = Increment - Accumulator;
		totalC = totalB / totalA;
		// isEnabled && isEnabled equals isEnabled, so isReady ends as a copy of it.
		isReady = isEnabled && isEnabled;
	}

	public void UpdateStep27() {
		IsEnabled = IsActive || isActive;
		// Doubled may be huge or wrapped after the step 21 loop; int division then truncates it,
		// and a divisor of 0 throws.
		BaseCount = Doubled / divisor;
		totalC = totalC + totalB;
		totalC = totalA;
		totalA = totalA;
		headerText = titleText;
		prefixText = titleText;
		StepCount = divisor * Quotient;
		offsetValue = 7990f;
		deltaValue = 7346f;
		offsetValue = 1034f;
		Label = labelText;
		labelText = labelText;
		// Remaining is rebuilt from Total and Increment, which steps 7, 16 and 17 can change.
		Remaining = Total - Increment;
		tempCount = Increment + Snapshot;
	}

	public void UpdateStep28() {
		IsEnabled = IsEnabled && isReady;
		resultText = suffixText + cachedText;
		totalA = totalC - totalA;
		tempCount = BaseCount + Score;
		if (IsActive && IsEnabled) { isActive = !isActive; }
		ratio = stepValue * Speed;
		totalC = totalB * totalC;
		Balance = Gap * RepeatCount;
		// Subtracting a value from itself gives 0 when finite and NaN when it is ±Infinity or NaN.
		totalC = totalC - totalC;
		speed = weightValue * Ratio;
	}

	public void UpdateStep29() {
		Ratio = factorValue * speed;
		ratio = limitValue + offsetValue;
		labelText = string.Format(bodyText, labelText);
		isEnabled = isReady && isEnabled;
		if (isReady || IsEnabled) { IsEnabled = !IsEnabled; }
		SumValue = Multiplier - levelIndex;
		stepValue = speed + offsetValue;
		totalA = 1082d;
		totalB = 343d;
		totalB = 4757d;
		if (isEnabled && isEnabled) { isEnabled = !isEnabled; }
		limitValue = weightValue + stepValue;
	}

	public void UpdateStep30() {
		totalB = 316d;
		totalA = 159d;
		totalB = 5758d;
		totalB = totalA;
		totalA = totalA;
		Ratio = deltaValue + speed;
		// Step 17 sets StepCount and LoopCount to tens of thousands, so their int product wraps
		// unless the build checks overflow.
		counter = StepCount * LoopCount;
		totalC = totalA - totalC;
		stepValue = Speed / deltaValue;
		totalB = totalC;
		totalA = totalC;
		if (isReady || IsActive) { IsActive = !IsActive; }
		bodyText = cachedText + suffixText;
		// When IsEnabled is true this sets isActive to false; otherwise isActive is left as it
		// was.
		if (IsEnabled) { isActive = !IsEnabled; }
	}
}
