sampler2D Sprite : register(s0);
sampler2D Backdrop : register(s5);

float4 InvertPixel(float2 uv : TEXCOORD0, float2 position : VPOS) : COLOR0 {
    float4 backdrop = tex2D(Backdrop, (position + 0.5) / float2(320, 180));
    return float4(1 - backdrop.rgb, tex2D(Sprite, uv).a);
}

technique Invert {
    pass P0 {
        PixelShader = compile ps_3_0 InvertPixel();
    }
}
