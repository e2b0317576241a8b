<?xml version="1.0"?>
<!-- The navigation tree of a content type: each system with its groups, linked by their IDs. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:param name="paramBaseVehicleId"/>
  <xsl:param name="paramVehicleDescription"/>
  <xsl:template match="/">
    <html>
      <link rel="stylesheet" type="text/css" href="../css/shared.css"/>
      <head><title><xsl:value-of select="$paramVehicleDescription"/></title></head>
      <body>
        <ul class="taxonomies">
          <xsl:for-each select="//Taxonomy">
            <li class="system" systemId="{SystemID}"><xsl:value-of select="Name"/>
              <ul>
                <xsl:for-each select="Groups/Group">
                  <li class="group" systemId="{../../SystemID}" groupId="{GroupID}"><xsl:value-of select="Name"/></li>
                </xsl:for-each>
              </ul>
            </li>
          </xsl:for-each>
        </ul>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
