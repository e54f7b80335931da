/*
 * Bone transform flags; OnlyTranslation combines bits 1, 2 and 4 into 7, and NoScaleOrReflection
 * combines 2 and 4 into 6.
 */
using System;

namespace Spine {
	[Flags]
	public enum TransformMode {
		Normal = 0,

		OnlyTranslation = 0 | 1 | 2 | 4,
		NoRotationOrReflection = 0 | 1,
		NoScale = 0 | 2,
		NoScaleOrReflection = 0 | 2 | 4
	}
}
