Shader/Brush
