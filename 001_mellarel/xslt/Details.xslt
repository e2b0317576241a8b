<?xml version="1.0"?>
<!-- A detail of a content type: its elements as headed text, its documents linked. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:param name="paramBaseVehicleId"/>
  <xsl:param name="paramVehicleDescription"/>
  <xsl:template match="/">
    <html>
      <link rel="stylesheet" type="text/css" href="../css/shared.css"/>
      <head><title><xsl:value-of select="$paramVehicleDescription"/></title></head>
      <body><xsl:apply-templates select="//Body/*"/></body>
    </html>
  </xsl:template>
  <xsl:template match="Attributes"/>
  <xsl:template match="Link">
    <a class="linkedDoc" href="mellarelLink://{Href}"><xsl:value-of select="Rel"/></a>
  </xsl:template>
  <xsl:template match="*[*]">
    <div class="{local-name()}"><xsl:apply-templates select="*"/></div>
  </xsl:template>
  <xsl:template match="*">
    <div class="{local-name()}"><b><xsl:value-of select="local-name()"/>: </b><xsl:value-of select="."/></div>
  </xsl:template>
</xsl:stylesheet>
